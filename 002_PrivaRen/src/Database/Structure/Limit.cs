/*
 * Keeps one named limit as a string key and a string value, with a helper that copies both, along
 * with the id, into a new instance.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Limit
    {
        public static Limit CreateStandAloneObject(Limit Entity)
        {
            return new Limit
            {
                Key = Entity.Key,
                LimitId = Entity.LimitId,
                Value = Entity.Value
            };
        }



        /// <summary>
        /// Primary key; the copy helper keeps it, so a copy has the same id as its source.
        /// </summary>
        [Key, DataMember]
        public Int64 LimitId { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
