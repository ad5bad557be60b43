/*
 * Ground entity with only an Id key, so a row records its existence and nothing else.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Ground
    {
        public Ground()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }
    }
}
