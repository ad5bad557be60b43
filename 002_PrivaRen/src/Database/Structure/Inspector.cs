/*
 * Represents an inspector with a name and a default flag, using explicit backing fields so that a
 * new instance starts with known values.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Inspector
    {
        private string _name;
        private Int64 _id;
        private bool _default;

        /// <summary>
        /// A new Inspector has id -1 and an empty name instead of 0 and null; EF or an object
        /// initializer overwrites these afterwards.
        /// </summary>
        public Inspector()
        {
            _id = -1;
            _name = string.Empty;
            _default = false;
        }

        /// <summary>
        /// The initializer runs after the constructor, so Entity's values replace the -1 and empty
        /// defaults.
        /// </summary>
        public static Inspector CreateStandAloneObject(Inspector Entity)
        {
            return new Inspector
            {
                InspectorId = Entity.InspectorId,
                IsDefault = Entity.IsDefault,
                Name = Entity.Name
            };
        }



        [DataMember]
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [Key, DataMember]
        public Int64 InspectorId
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        [DataMember]
        public bool IsDefault
        {
            get
            {
                return _default;
            }
            set
            {
                _default = value;
            }
        }
    }
}
