/*
 * Serializable contact record with an Id key. Name, surname, phone and email are all unvalidated
 * strings, and the record has no navigation to any other entity.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class CoontactPerson
    {
        public CoontactPerson()
        {
            
        }
        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public string SurrName { get; set; }
        
        [DataMember]
        public string PhoneNo { get; set; }
        
        [DataMember]
        public string Email { get; set; }
    }
}
