/*
 * Entity for one inspection record on a Tree node. It has an optional date, evaluation, sequence,
 * inspector and measuring device. It owns the node's attachments and its electrical, medical and
 * other tests. Each child collection links back through its own TestID, and the test links to its
 * node through the required TreeId.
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
    public class Test
    {
        public Test()
        {
            // Every collection starts empty, so children can be added before the test is saved.
            Attachments = new HashSet<Attachment>();
            ElectricalTests = new HashSet<ElectricalTest>();
            MedicalTests = new HashSet<MedicalTest>();
            OtherTests = new HashSet<OtherTest>();
        }
        [Key]
        [DataMember]
        public long Id { get; set; }
        /// <summary>
        /// TreeId is a non-nullable long, so each test must belong to a Tree node.
        /// </summary>
        [DataMember]
        public long TreeId { get; set; }
        [DataMember]
        public Nullable<int> Evaluate { get; set; }
        [DataMember]
        public Nullable<System.DateTime> DATE { get; set; }
        [DataMember]
        public Nullable<long> InspectorID { get; set; }
        [DataMember]
        public Nullable<long> MeasuringDeviceID { get; set; }
        [DataMember]
        public string Sequence { get; set; }
        /// <summary>
        /// The four collections have no DataMember and are left out when a Test is serialized; only
        /// the data members above and below go out.
        /// </summary>
        public virtual ICollection<Attachment> Attachments { get; set; }
        public virtual ICollection<ElectricalTest> ElectricalTests { get; set; }
        /// <summary>
        /// Inspector and MeasuringDevice are data members, so the linked inspector and device are
        /// serialized with the test.
        /// </summary>
        [DataMember]
        [ForeignKey("InspectorID")]
        public virtual Inspector Inspector{ get; set; }
        [DataMember]
        [ForeignKey("MeasuringDeviceID")]
        public virtual MeasuringDevice MeasuringDevice { get; set; }
        public virtual ICollection<MedicalTest> MedicalTests { get; set; }
        public virtual ICollection<OtherTest> OtherTests { get; set; }
        [ForeignKey("TreeId")]
        public virtual Tree Tree { get; set; }
    }

}
