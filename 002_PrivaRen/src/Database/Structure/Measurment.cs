/*
 * Models one measurement within a Test, together with its MeasurmentValues. CreateStandAloneObject
 * copies the scalar fields and then copies each value through
 * MeasurmentValue.CreateStandAloneObject. The result shares no value objects with the source and
 * leaves Test null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Measurment
    {
        /// <summary>
        /// Implicit values run from 0 for Unknown to 4 for ExternalFile; the Type property itself
        /// is declared as an int.
        /// </summary>
        public enum MeasurmentType
        {
            Unknown,
            Electrical,
		    Medical,
            Manual,
            ExternalFile
	    }



	    public static Measurment CreateStandAloneObject(Measurment Entity)
        {
            var measurment = new Measurment
            {
                Date = Entity.Date,
                Description = Entity.Description,
                Evaluate = Entity.Evaluate,
                MeasurmentId = Entity.MeasurmentId,
                SubType = Entity.SubType,
                TestId = Entity.TestId,
                Type = Entity.Type
            };

            // If the source collection is null, the copy keeps the empty set that the constructor
            // created rather than becoming null.
            if(Entity.MeasurmentValues != null)
            {
                foreach(var measurment_item in Entity.MeasurmentValues)
                {
                    measurment.MeasurmentValues.Add(MeasurmentValue.CreateStandAloneObject(measurment_item));
                }
            }
            return measurment;
        }



        /// <summary>
        /// Starting with an empty set lets callers, the copy helper among them, add values without
        /// a null check.
        /// </summary>
        public Measurment()
        {
            MeasurmentValues = new HashSet<MeasurmentValue>();
        }



        [Key, DataMember]
        public Int64 MeasurmentId { get; set; }

        [DataMember]
        public Int64 TestId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// Carries no DataMember, so serialization stops here and does not loop back from the
        /// measurement to its test.
        /// </summary>
        [Column("TestId")]
        public virtual Test Test { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public int Evaluate { get; set; }

        [DataMember]
        public string SubType { get; set; }

        [DataMember]
        public virtual ICollection<MeasurmentValue> MeasurmentValues { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
