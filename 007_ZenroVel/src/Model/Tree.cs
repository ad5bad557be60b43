/*
 * Tree is the hierarchy that the model hangs on. Each node points to its parent through ParentId,
 * lists its children in Childs, and can link to detail entities such as Building, Circuit, Room or
 * RCD through nullable foreign keys. A node can also point to an owning Tree node through
 * TreeCustomerId. Tests and TreeFiles attach to a node as collections. Reference navigations other
 * than Owner are data members while collections are not, so serializing a node writes its details
 * and its ancestors but not its descendants. TreeFile is a file entry tied to a node through the
 * nullable ParentId.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Data.Common;


namespace ZenroVel.Model
{
    [DataContract]
    public class Tree
    {
        public Tree()
        {
            // Each collection starts empty, so tests, children and files can be added to a new
            // node before it is saved.
            this.Test = new HashSet<Test>();
            Childs = new HashSet<Tree>();
            TreeFiles = new HashSet<TreeFile>();
        }
        [DataMember]
        [Key]
        public long Id { get; set; }
        /// <summary>
        /// TreeCustomerId is the key behind the Owner navigation, a self-reference to another Tree
        /// node and not to Customer.
        /// </summary>
        [DataMember]
        public Nullable<long> TreeCustomerId { get; set; }
        [DataMember]
        public Nullable<long> CircuitId { get; set; }
        [DataMember]
        public Nullable<long> CoontactPersonId { get; set; }
        [DataMember]
        public Nullable<long> CustomerId { get; set; }
        [DataMember]
        public Nullable<long> DeviceId { get; set; }
        [DataMember]
        public Nullable<long> GroundId { get; set; }
        [DataMember]
        public Nullable<long> MachineId { get; set; }
        [DataMember]
        public Nullable<long> MeasuringPointId { get; set; }
        /// <summary>
        /// ObjectId is the key for the Building navigation.
        /// </summary>
        [DataMember]
        public Nullable<long> ObjectId { get; set; }
        [DataMember]
        public Nullable<long> PlaneId { get; set; }
        [DataMember]
        public Nullable<long> PropertyId { get; set; }
        [DataMember]
        public Nullable<long> RcdId { get; set; }
        [DataMember]
        public Nullable<long> RoomId { get; set; }
        [DataMember]
        public Nullable<long> SwitchBoardId { get; set; }
        /// <summary>
        /// A null ParentId leaves the node without a parent.
        /// </summary>
        [DataMember]
        public Nullable<long> ParentId { get; set; }
        [DataMember]
        public Nullable<long> Type { get; set; }
        [DataMember]
        public Nullable<long> State { get; set; }
        [DataMember]
        public Nullable<long> TemplateId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public Nullable<DateTime> AddDate { get; set; }
        /// <summary>
        /// Building is found by ObjectId, not by a property named BuildingId.
        /// </summary>
        [ForeignKey("ObjectId")]
        [DataMember]
        public virtual Building Building { get; set; }
        [DataMember]
        [ForeignKey("CircuitId")]
        public virtual Circuit Circuit { get; set; }
        [DataMember]
        [ForeignKey("CoontactPersonId")]
        public virtual CoontactPerson CoontactPerson { get; set; }
        [DataMember]
        [ForeignKey("CustomerId")]
        public virtual Customer Customer { get; set; }
        [DataMember]
        [ForeignKey("DeviceId")]
        public virtual Device Device { get; set; }
        [ForeignKey("GroundId")]
        [DataMember]
        public virtual Ground Ground { get; set; }
        [DataMember]
        [ForeignKey("MachineId")]
        public virtual Machine Machine { get; set; }
        [DataMember]
        [ForeignKey("MeasuringPointId")]
        public virtual MeasuringPoint MeasuringPoint { get; set; }

        [DataMember]
        [ForeignKey("PlaneId")]
        public virtual Plane Plane { get; set; }
        [ForeignKey("PropertyId")]
        [DataMember]
        public virtual Property Property { get; set; }
        [DataMember]
        [ForeignKey("RcdId")]
        public virtual RCD RCD { get; set; }
        [ForeignKey("RoomId")]
        [DataMember]
        public virtual Room Room { get; set; }
        [ForeignKey("SwitchBoardId")]
        [DataMember]
        public virtual SwitchBoard SwitchBoard { get; set;}

        /// <summary>
        /// Test, Childs and TreeFiles have no DataMember, so serialization leaves them out.
        /// </summary>
        public virtual ICollection<Test> Test { get; set; }

        public virtual ICollection<Tree> Childs { get; set; }
        /// <summary>
        /// Parent is a DataMember, so serializing a node also writes its parent, that parent's
        /// parent and so on up to the root.
        /// </summary>
        [DataMember]
        [ForeignKey("ParentId")]
        public virtual Tree Parent { get; set; }

        public virtual ICollection<TreeFile> TreeFiles { get; set; }

        /// <summary>
        /// Owner has no DataMember, so the owning node is reachable only through the entity, while
        /// its key travels in TreeCustomerId.
        /// </summary>
        [ForeignKey("TreeCustomerId")]
        public virtual Tree Owner { get; set; }
    }
    /// <summary>
    /// A file entry attached to a Tree node through ParentId, with a name, a type, a default flag
    /// and a creation date.
    /// </summary>
    [DataContract]
    public class TreeFile
    {
        public TreeFile()
        {
            // New entries start as not default. The property is nullable, so a loaded row can
            // still hold null.
            IsDefault = false;
        }

        [ForeignKey("ParentId")]
        [DataMember]
        public virtual Tree Parent { get; set; }

        /// <summary>
        /// ParentId has no DataMember, so in serialized form only the Parent navigation carries the
        /// link.
        /// </summary>
        public Nullable<long> ParentId { get; set; }
        /// <summary>
        /// Id has no Key attribute and is the key by Entity Framework convention.
        /// </summary>
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public Nullable<int> Type { get; set; }
        [DataMember]
        public Nullable<bool> IsDefault { get; set; }
        [DataMember]
        public Nullable<DateTime> CreationDate { get; set; }
    }

}
