/*
 * Serializable description of a tested device, keyed by Id. Apart from the nullable TestCycle,
 * every field is free text, including production year, ratings and safety class. Values are stored
 * as entered, and any parsing or validation is left to callers. The class has no navigation
 * properties.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Device
    {
        public Device()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string Manufacturer { get; set; }
        
        [DataMember]
        public string SerialNo { get; set; }

        [DataMember]
        public string Type { get; set; }

        [DataMember]
        public string ProductionYear { get; set; }

        /// <summary>
        /// Nullable, so a device may have no test cycle set; zero and null are distinct values.
        /// </summary>
        [DataMember]
        public Int32? TestCycle { get; set; }
        
        [DataMember]
        public string Description { get; set; }
        
        [DataMember]
        public string SafetyClass { get; set; }
        
        [DataMember]
        public string NominalCurrent { get; set; }
        
        [DataMember]
        public string NominalVoltage { get; set; }

        [DataMember]
        public string NominalPower { get; set; }

        [DataMember]
        public string MainConnection { get; set; }
        
        [DataMember]
        public string Certyficate { get; set; }
        
        [DataMember]
        public string AppliedParts { get; set; }

        [DataMember]
        public string TouchableParts { get; set; }
    }
}
