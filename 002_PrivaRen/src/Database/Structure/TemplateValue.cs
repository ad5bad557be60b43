/*
 * Holds one key/value entry of a Template with a sub-value, a description and an int SubType;
 * Template.CreateStandAloneObject copies each entry through the helper here.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class TemplateValue
    {
        /// <summary>
        /// Copies the seven scalar properties, TemplateId included, and leaves the Template
        /// navigation null.
        /// </summary>
        public static TemplateValue CreateStandAloneObject(TemplateValue Entity)
        {
            return new TemplateValue
            {
                Description = Entity.Description,
                Key = Entity.Key,
                SubType = Entity.SubType,
                SubValue = Entity.SubValue,
                TemplateId = Entity.TemplateId,
                TemplateValueId = Entity.TemplateValueId,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 TemplateValueId { get; set; }

        [DataMember]
        public Int64 TemplateId { get; set; }

        /// <summary>
        /// Carries no DataMember, so serializing a template does not come back through its values.
        /// </summary>
        [Column("TemplateId")]
        public virtual Template Template { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public string SubValue { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public int SubType { get; set; }
    }
}
