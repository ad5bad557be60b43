/*
 * Defines an Entity Framework entity for the Building table that is also a WCF data contract,
 * storing a building's address, contact and electrical supply details, all as strings. Tree links
 * to it through its ObjectId foreign key and serializes it along with the node.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    /// <summary>
    /// Table fixes the table name. Each StringLength caps a text column, at 4000 for most fields
    /// and 30 for PhoneNo, and Entity Framework checks these limits when it validates on save.
    /// </summary>
    [Table("Building")]
    [DataContract]
    public class Building
    {
        public Building()
        {

        }
        [DataMember]
        [Key]
        public long Id { get; set; }

       
        [StringLength(4000)]
        [DataMember]
        public string Address { get; set; }
        [StringLength(4000)]
        [DataMember]
        public string ZipCode { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string City { get; set; }
        [DataMember]
        [StringLength(30)]
        public string PhoneNo { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string Email { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string Mains { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string Voltage { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string Frequency { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string MeterSerialNo { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string MeterReading { get; set; }
        [DataMember]
        [StringLength(4000)]
        public string Description { get; set; }
    }
}
