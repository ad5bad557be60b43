/*
 * Holds one keyed reading of a Measurment with a value, a sub-value, a description and an
 * evaluation; Measurment.CreateStandAloneObject uses the helper here for each value it copies.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class MeasurmentValue
    {
        /// <summary>
        /// Copies the seven scalar properties, MeasurmentId included, and leaves the Measurment
        /// navigation null.
        /// </summary>
        public static MeasurmentValue CreateStandAloneObject(MeasurmentValue Entity)
        {
            return new MeasurmentValue
            {
                Description = Entity.Description,
                Evaluate = Entity.Evaluate,
                Key = Entity.Key,
                MeasurmentId = Entity.MeasurmentId,
                MeasurmentValueId = Entity.MeasurmentValueId,
                SubValue = Entity.SubValue,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 MeasurmentValueId { get; set; }

        [DataMember]
        public Int64 MeasurmentId { get; set; }

        /// <summary>
        /// Lacks DataMember, so a serialized value does not point back at its measurement, which
        /// keeps the serialized graph free of cycles.
        /// </summary>
        [Column("MeasurmentId")]
        public virtual Measurment Measurment { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string SubValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int Evaluate { get; set; }
    }
}
