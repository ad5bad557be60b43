/*
 * Models one test run on a Tree node: its date, evaluation, tester data and the user id, with its
 * Measurments held as a separate collection. CreateStandAloneObject copies only the scalar fields,
 * so the copy has no Tree and the empty Measurments set from the constructor. Unlike Measurment
 * and Template, no child rows are copied here.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Test
    {
        /// <summary>
        /// Inspector here is a string that is copied as text, not a reference to an Inspector
        /// entity.
        /// </summary>
        public static Test CreateStandAloneObject(Test Entity)
        {
            return new Test
            {
                Evaluation = Entity.Evaluation,
                BRITELINUser = Entity.BRITELINUser,
                Inspector = Entity.Inspector,
                ProtectionCLass = Entity.ProtectionCLass,
                SequenceName = Entity.SequenceName,
                TestDate = Entity.TestDate,
                Tester = Entity.Tester,
                TesterSerialNumber = Entity.TesterSerialNumber,
                TesterSoftware = Entity.TesterSoftware,
                TesterUsed = Entity.TesterUsed,
                TestId = Entity.TestId,
                TreeId = Entity.TreeId
            };
        }



        /// <summary>
        /// Runs before the copy helper's initializer, which is why a copied Test still has a
        /// non-null, empty Measurments set.
        /// </summary>
        public Test()
        {
            Measurments = new HashSet<Measurment>();
        }



        [Key, DataMember]
        public Int64 TestId { get; set; }

        [DataMember]
        public Int64 TreeId { get; set; }

        [Column("TreeId")]
        public virtual Tree Tree { get; set; }

        [DataMember]
        public DateTime TestDate { get; set; }

        [DataMember]
        public int Evaluation { get; set; }

        [DataMember]
        public string Inspector { get; set; }

        [DataMember]
        public string SequenceName { get; set; }

        [DataMember]
        public string ProtectionCLass { get; set; }

        [DataMember]
        public string TesterSoftware { get; set; }

        [DataMember]
        public string TesterSerialNumber { get; set; }

        [DataMember]
        public string Tester { get; set; }

        [DataMember]
        public int TesterUsed { get; set; }

        /// <summary>
        /// Holds the user id as a plain number. No relation to BRITELINUser is declared here.
        /// </summary>
        [DataMember]
        public Int64 BRITELINUser { get; set; }

        /// <summary>
        /// Left out of serialization, so a serialized Test carries no measurements.
        /// </summary>
        [IgnoreDataMember]
        public virtual ICollection<Measurment> Measurments { get; set; }
    }
}
