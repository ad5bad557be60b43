/*
 * Serializable machine record keyed by Id, shaped like Circuit but adding wire type and nominal
 * current. Wire count is a nullable int, and every rating or characteristic is free text, stored
 * without units or checks.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Machine
    {
        public Machine()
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
        public string WireType { get; set; }

        [DataMember]
        public string RatedCurrent { get; set; }

        [DataMember]
        public string NominalCurrent { get; set; }

        [DataMember]
        public string Characteristic { get; set; }
    }
}
