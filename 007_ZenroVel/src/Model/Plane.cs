/*
 * Entity with only an Id key, serialized as a data contract. Tree refers to it through PlaneId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class Plane
    {
        public Plane()
        {
            
        }
    
        [Key]
        [DataMember]
        public long Id { get; set; }
    }
}
