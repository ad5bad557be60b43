/*
 * Measuring instrument identified by Id. Serial number, firmware, hardware and name are plain
 * strings, and the class has no navigation properties.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class MeasuringDevice
    {
        public MeasuringDevice()
        {
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public string SerialNo { get; set; }

        [DataMember]
        public string Firmware { get; set; }

        [DataMember]
        public string Hardware { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
