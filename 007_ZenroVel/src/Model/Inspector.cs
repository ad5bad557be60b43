/*
 * Inspector with a name and a nullable IsDefault flag, so null, true and false are three separate
 * states. Nothing here limits how many inspectors are the default.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Inspector
    {
        public Inspector()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Name { get; set; }
        
        [DataMember]
        public bool? IsDefault { get; set; }
    }
}
