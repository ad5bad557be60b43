/*
 * Entity for one key/value result of an OtherTest, with its limit, description and evaluation.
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
    public class OtherTestResult
    {
        [Key]
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Limit { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public Nullable<int> Evaluate { get; set; }
        /// <summary>
        /// OtherTestID is a non-nullable long, so by Entity Framework convention each result must
        /// belong to an OtherTest. The ForeignKey below ties this key to the navigation.
        /// </summary>
        [DataMember]
        public long OtherTestID { get; set; }
        [ForeignKey("OtherTestID")]
        public virtual OtherTest OtherTest { get; set; }
    }
}
