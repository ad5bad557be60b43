/*
 * Stores one key/value attribute of a Tree node; Tree.CreateStandAloneObject copies each one
 * through the helper here.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class TreeValue
    {
        public static TreeValue CreateStandAloneObject(TreeValue Entity)
        {
            return new TreeValue
            {
                Key = Entity.Key,
                TreeId = Entity.TreeId,
                TreeValueId = Entity.TreeValueId,
                Value = Entity.Value,
            };
        }



        [Key, DataMember]
        public Int64 TreeValueId { get; set; }

        [DataMember]
        public Int64 TreeId { get; set; }

        /// <summary>
        /// Marked IgnoreDataMember so that a serialized value does not point back to its tree,
        /// which would form a cycle with Tree.TreeValues.
        /// </summary>
        [Column("TreeId"), IgnoreDataMember]
        public virtual Tree Tree { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public String Value { get; set; }
    }
}
