/*
 * Entity for a named, dated test other than the electrical and medical kinds. It belongs to a Test
 * through the nullable TestID and owns its OtherTestResult rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class OtherTest
    {
        public OtherTest()
        {
            // Starting with an empty set lets results be added before saving.
            this.OtherTestResult = new HashSet<OtherTestResult>();
        }
        [Key]
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public Nullable<long> TestID { get; set; }
        [DataMember]
        public Nullable<int> Evaluate { get; set; }
        [DataMember]
        public string Name { get; set; }
        /// <summary>
        /// Date is not nullable, so a Date that is never set holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        public System.DateTime Date { get; set; }

        [ForeignKey("TestID")]
        public virtual Test Test { get; set; }
        public virtual ICollection<OtherTestResult> OtherTestResult { get; set; }
    }
}
