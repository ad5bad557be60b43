/*
 * Record of a mail, kept as one text Value with a user id and a date. Date has no default, so if
 * unset it stays DateTime.MinValue.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class LoggedMail
    {
        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public long UserId { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }
}
