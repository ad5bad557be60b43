/*
 * Describes a template together with its TemplateValues. CreateStandAloneObject copies the scalar
 * fields and then copies each value through TemplateValue.CreateStandAloneObject into the List the
 * constructor created, so the copy owns its value objects.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Template
    {
        /// <summary>
        /// DeviceTemplate is declared equal to ItemNode, so both are 1 and cannot be told apart
        /// once stored; PELDELIA is 2, Project 3 and DefaultProject 4.
        /// </summary>
        public enum TemplateType
        {
            Unknown,
            ItemNode,
            PELDELIA,
            Project,
            DefaultProject,
            DeviceTemplate = ItemNode
        }


        public Template()
        {
            TemplateValues = new List<TemplateValue>();
        }

        public static Template CreateStandAloneObject(Template Entity)
        {
            var template = new Template
            {
                Description = Entity.Description,
                Name = Entity.Name,
                Selector = Entity.Selector,
                TemplateId = Entity.TemplateId,
                Type = Entity.Type
            };

            // If the source collection is null, the copy keeps its empty list.
            if(Entity.TemplateValues != null)
            {
                foreach(var template_item in Entity.TemplateValues)
                {
                    template.TemplateValues.Add(TemplateValue.CreateStandAloneObject(template_item));
                }
            }

            return template;
        }



        [Key, DataMember]
        public Int64 TemplateId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public Int64 Selector { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// Marked DataMember, so values travel with the template; TemplateValue.Template is not
        /// marked, which avoids a cycle.
        /// </summary>
        [DataMember]
        public virtual ICollection<TemplateValue> TemplateValues { get; set; }
    }
}
