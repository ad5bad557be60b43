/*
 * Holds a named, typed template and its key/value rows with limits and descriptions.
 * TemplateValues belongs to a Template through the required TemplateId, and Template owns the set
 * of its values.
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
    public class Template
    {
        public Template()
        {
            // Starting with an empty set lets values be added before saving.
            Values = new HashSet<TemplateValues>();
        }
        [DataMember]
        [Key]
        public long Id { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Type { get; set; }

        /// <summary>
        /// Values is a DataMember, so serializing a Template writes its values too.
        /// TemplateValues.Template is not a DataMember, which keeps the serializer from walking
        /// back into the template.
        /// </summary>
        [DataMember]
        public virtual ICollection<TemplateValues> Values { get; set; }
    }
    [DataContract]
    public class TemplateValues
    {
        [DataMember]
        [Key]
        public long Id { get; set; }
        /// <summary>
        /// TemplateId is a non-nullable long, so each value row must belong to a template.
        /// </summary>
        [DataMember]
        public long TemplateId { get; set; }
        [DataMember]
        public string Key { get; set; }
        [DataMember]
        public string Value { get; set; }
        [DataMember]
        public string Limit { get; set; }
        [DataMember]
        public string Description { get; set; }

        [ForeignKey("TemplateId")]
        public virtual Template Template { get; set; }
    }
}
