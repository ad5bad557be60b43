/*
 * Entity for an RCD with its type, characteristic and two rating fields. Tree refers to it through
 * RcdId.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class RCD
    {
        public RCD()
        {
            
        }
      
        [Key]
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Characteristic { get; set; }
        /// <summary>
        /// I_d_N and I_N are free-text strings, so no unit or numeric range is enforced here.
        /// </summary>
        [DataMember]
        public string I_d_N { get; set; }
        [DataMember]
        public string I_N { get; set; }
        
    }
}
