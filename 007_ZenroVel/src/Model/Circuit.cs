/*
 * Serializable data for an electrical circuit, keyed by Id. Wire count is a nullable int, while
 * cross-section, characteristic and rated current are free text, so no units or numeric checks
 * apply.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Circuit
    {
        public Circuit()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public Int32? WireCount { get; set; }

        [DataMember]
        public string CrossSection { get; set; }

        [DataMember]
        public string Characteristic { get; set; }

        [DataMember]
        public string RatedCurrent { get; set; }
    }
}
