/*
 * Models a node in a self-referencing hierarchy. ParentId links to a parent Tree, CustomerId links
 * to another Tree that acts as the customer, and PersonId optionally links to a Person; child
 * collections hold values, settings, files, tests and subtrees. CreateStandAloneObject copies the
 * scalar fields and the TreeValues, while the other collections stay as the empty sets the
 * constructor created.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Tree
    {
        public Tree()
        {
            TreeValues = new HashSet<TreeValue>();
            CustomerSettings = new HashSet<CustomerSetting>();
            // A new node is stamped with the local time; the copy helper then overwrites it with
            // the source's AddDate.
            AddDate = DateTime.Now;
            TreeFiles = new HashSet<TreeFile>();
            Tests = new HashSet<Test>();
            Trees = new HashSet<Tree>();
        }

        public static Tree CreateStandAloneObject(Tree Entity)
        {
            var tree = new Tree
            {
                AddDate = Entity.AddDate,
                CustomerId = (Entity.Customer != null ? Entity.CustomerId : -1),
                Index = Entity.Index,
                Name = Entity.Name,
                ParentId = Entity.ParentId,
                PersonId = Entity.PersonId,
                ShortName = Entity.ShortName,
                State = Entity.State,
                TreeId = Entity.TreeId,
                Type = Entity.Type
            };

            // A null TreeValues leaves the copy's empty set in place.
            if (Entity.TreeValues != null)
            {
                foreach (var tree_item in Entity.TreeValues)
                {
                    tree.TreeValues.Add(TreeValue.CreateStandAloneObject(tree_item));
                }
            }

            return tree;
        }



        [System.ComponentModel.DataAnnotations.Key]
        [DataMember]
        public Int64 TreeId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public Int64 CustomerId { get; set; }

        [Column("CustomerId")]
        public virtual Tree Customer { get; set; }

        /// <summary>
        /// Nullable, so a root node can have no parent, whereas CustomerId is a required Int64.
        /// </summary>
        [DataMember]
        public Nullable<Int64> ParentId { get; set; }

        [Column("ParentId")]
        public virtual Tree Parent { get; set; }

        [DataMember]
        public int State { get; set; }

        [DataMember]
        public int Index { get; set; }

        [DataMember]
        public string ShortName { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime AddDate { get; set; }

        [DataMember]
        public virtual ICollection<TreeValue> TreeValues { get; set; }

        [IgnoreDataMember]
        public virtual ICollection<CustomerSetting> CustomerSettings { get; set; }

        [IgnoreDataMember]
        public virtual ICollection<TreeFile> TreeFiles { get; set; }

        [IgnoreDataMember]
        public virtual ICollection<Test> Tests { get; set; }

        [IgnoreDataMember]
        public virtual ICollection<Tree> Trees { get; set; }

        [DataMember]
        public Int64? PersonId { get; set; }

        [IgnoreDataMember]
        [Column("PersonId")]
        public virtual Person Person { get; set; }
    }
}
