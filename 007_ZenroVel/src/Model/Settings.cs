/*
 * Key/value setting row with a nullable Type. It is scoped by CustomerID, and that key points to a
 * Tree node, not to a Customer entity.
 */
using System;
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
    public class Settings
    {
  
        /// <summary>
        /// Id has no Key attribute. Entity Framework's convention makes a property named Id the
        /// primary key.
        /// </summary>
        [DataMember]
        public long Id { get; set; }
        [DataMember]
        public Nullable<long> CustomerID { get; set; }
        [DataMember]
        public Nullable<int> Type { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Value { get; set; }

        [ForeignKey("CustomerID")]
        public virtual Tree CustomerTree { get; set; }
    }



}
