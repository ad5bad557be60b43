/*
 * Describes a log row tied to a caller by CallerId, with an int Type, a timestamp and a key/value
 * payload, plus a copy helper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class BRITELINLog
    {
        /// <summary>
        /// Copies all six properties into a new instance; the strings are shared by reference,
        /// which is harmless because strings are immutable.
        /// </summary>
        public static BRITELINLog CreateStandAloneObject(BRITELINLog Entity)
        {
            return new BRITELINLog
            {
                CallerId = Entity.CallerId,
                BRITELINLogId = Entity.BRITELINLogId,
                Key = Entity.Key,
                LogDate = Entity.LogDate,
                Type = Entity.Type,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 BRITELINLogId { get; set; }

        [DataMember]
        public Int64 CallerId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public DateTime LogDate { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
