/*
 * Global key/value setting with the value stored as text. ValueType is a separate free-text field
 * describing it, and nothing here checks that the two agree.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class GlobalSetting
    {
        [Key]
        [DataMember]
        public long Id { get; set; }

        [DataMember]
        public string ValueType { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
