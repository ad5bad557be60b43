/*
 * Log entry tying a user id and a date to a key and value. Source and operation type are stored as
 * raw ints with no enum attached, so their codes must be kept consistent by callers.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class Log
    {
        [Key]
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public Int32 LogSource { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public Int32 OperationType { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
