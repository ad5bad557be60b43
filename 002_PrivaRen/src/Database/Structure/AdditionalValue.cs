/*
 * Holds one typed key/value pair as an entity and data contract; CreateStandAloneObject copies its
 * four stored properties into a new instance.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class AdditionalValue
    {
        /// <summary>
        /// Members take implicit values from 0 for RCD to 7 for Socket, so inserting a member
        /// anywhere but the end renumbers every member after it.
        /// </summary>
        public enum ValueType
        {
            RCD,
            Circuit_Cables,
            Circuit_Wires_Count,
            Circuit_Conductor,
            Circuit_Characteristic,
            Circuit_Nominal_Current,
		    Socket_Localization,
            Socket
	    }

        /// <summary>
        /// Builds a new object from Entity's scalar values; a null Entity throws
        /// NullReferenceException.
        /// </summary>
        public static AdditionalValue CreateStandAloneObject(AdditionalValue Entity)
        {
            return new AdditionalValue
            {
                AdditionalValueId = Entity.AdditionalValueId,
                Key = Entity.Key,
                Type = Entity.Type,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 AdditionalValueId { get; set; }

        [DataMember]
        public ValueType Type { get; set; }

        [DataMember]
        public String Key { get; set; }

        [DataMember]
        public String Value { get; set; }
    }
}
