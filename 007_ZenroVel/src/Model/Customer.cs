/*
 * Serializable customer record keyed by Id, holding address, zip code, city, phone and email as
 * plain strings. It declares no navigations, and nodes refer to it by id, as the TREE queries do
 * with TreeCustomerId.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
namespace ZenroVel.Model
{
    [DataContract]
    public class Customer
    {
        public Customer()
        {
            
        }   
        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Address { get; set; }
        
        [DataMember]
        public string ZipCode { get; set; }
        
        [DataMember]
        public string City { get; set; }
        
        [DataMember]
        public string PhoneNo { get; set; }
        
        [DataMember]
        public string Email { get; set; }
    }
}
