/*
 * Electrical test linked to exactly one Test by its non-null TestID, owning a set of
 * ElectricalResults. Both navigations are data members, so they are sent when loaded. With lazy
 * loading off, they are filled only by an explicit include or by entities the context already
 * tracks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    [Table("ElectricalTest")]
    public class ElectricalTest
    {
        public ElectricalTest()
        {
            // Starts with an empty set, so results can be added to a new test without a null
            // check.
            this.ElectricalResults = new HashSet<ElectricalResults>();
        }

        [DataMember]
        [Key]
        public long Id { get; set; }

        [DataMember]
        public long TestID { get; set; }

        [DataMember]
        public Int32? Evaluate { get; set; }

        [DataMember]
        [StringLength(256)]
        public string Type { get; set; }

        [DataMember]
        public virtual ICollection<ElectricalResults> ElectricalResults { get; set; }

        [DataMember]
        [ForeignKey("TestID")]
        public virtual Test Test { get; set; }
    }
}
