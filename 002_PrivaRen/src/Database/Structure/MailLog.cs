/*
 * Records one mail entry per row: when it happened, which person it concerns through PersonId, and
 * a text value.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class MailLog
    {
        public static MailLog CreateStandAloneObject(MailLog Entity)
        {
            return new MailLog
            {
                Date = Entity.Date,
                MailLogId = Entity.MailLogId,
                PersonId = Entity.PersonId,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 MailLogId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        /// <summary>
        /// A plain id with no navigation property, so no relation to Person is declared here.
        /// </summary>
        [DataMember]
        public Int64 PersonId { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
