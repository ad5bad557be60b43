/*
 * Records a file attached to a Tree node by its path, with a date and a FileTypes kind, plus a
 * copy helper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class TreeFile
    {
        /// <summary>
        /// Implicit values are 0 Unknown, 1 Photo, 2 DefaultPhoto and 3 OtherFile; adding a member
        /// before the end renumbers the ones after it.
        /// </summary>
        public enum FileTypes
        {
            Unknown,
            Photo,
            DefaultPhoto,
            OtherFile
        }



        /// <summary>
        /// Copies the five scalar properties, TreeId included; the Tree navigation stays null.
        /// </summary>
        public static TreeFile CreateStandAloneObject(TreeFile Entity)
        {
            return new TreeFile
            {
                FileDate = Entity.FileDate,
                FilePath = Entity.FilePath,
                TreeFileId = Entity.TreeFileId,
                TreeId = Entity.TreeId,
                Type = Entity.Type
            };
        }



        [Key, DataMember]
        public Int64 TreeFileId { get; set; }

        [DataMember]
        public FileTypes Type { get; set; }

        public Int64 TreeId { get; set; }

        [Column("TreeId")]
        public virtual Tree Tree { get; set; }

        [DataMember]
        public string FilePath { get; set; }

        [DataMember]
        public DateTime FileDate { get; set; }
    }
}
