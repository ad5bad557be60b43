/*
 * Entity for one medical test. It belongs to a Test through the nullable TestID key and owns a
 * collection of MedicalResults.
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
    public class MedicalTest
    {
        public MedicalTest()
        {
            // Starting with an empty set lets results be added before the entity is saved or
            // loaded.
            this.MedicalResults = new HashSet<MedicalResults>();
        }
        [Key]
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public Nullable<long> TestID { get; set; }
        [DataMember]
        public Nullable<int> Evaluate { get; set; }
        [DataMember]
        public string Type { get; set; }
  
        /// <summary>
        /// MedicalResults and Test have no DataMember, so serialization leaves them out.
        /// </summary>
        public virtual ICollection<MedicalResults> MedicalResults { get; set; }

        [ForeignKey("TestID")]
        public virtual Test Test { get; set; }
    }
}
