/*
 * Measuring point keyed by Id, with type, wire type, a nullable wire count and a cross-section.
 * The cross-section is text, so a value such as 2.5 is kept exactly as entered.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class MeasuringPoint
    {
        public MeasuringPoint()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string WireType { get; set; }

        [DataMember]
        public Int32? WireCount { get; set; }

        /// <summary>
        /// Przekroj przewodu 
        /// </summary>
        [DataMember]
        public string CrossSection { get; set; }
    }
}
