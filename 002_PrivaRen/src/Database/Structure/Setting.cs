/*
 * Stores one global setting as a key, a text value and optional binary content, with a copy
 * helper.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Setting
    {
        /// <summary>
        /// BinaryContent is assigned, not cloned, so the copy and the source share one byte array,
        /// and a change to its bytes shows in both.
        /// </summary>
        public static Setting CreateStandAloneObject(Setting Entity)
        {
            return new Setting
            {
                BinaryContent = Entity.BinaryContent,
                Key = Entity.Key,
                SettingId = Entity.SettingId,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 SettingId { get; set; }

        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        [DataMember]
        public byte[] BinaryContent { get; set; }
    }
}
