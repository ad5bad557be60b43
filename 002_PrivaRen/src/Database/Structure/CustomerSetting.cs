/*
 * Stores one key/value setting owned by a customer, where the customer is a Tree row reached
 * through CustomerId.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class CustomerSetting
    {
        /// <summary>
        /// Copies the four scalar properties only; the Customer navigation is left null in the
        /// copy.
        /// </summary>
        public static CustomerSetting CreateStandAloneObject(CustomerSetting Entity)
        {
            return new CustomerSetting
            {
                CustomerId = Entity.CustomerId,
                CustomerSettingsId = Entity.CustomerSettingsId,
                Key = Entity.Key,
                Value = Entity.Value
            };
        }



        [Key, DataMember]
        public Int64 CustomerSettingsId { get; set; }

        [DataMember]
        public Int64 CustomerId { get; set; }

        [DataMember]
        public String Value { get; set; }

        [DataMember]
        public String Key { get; set; }

        /// <summary>
        /// Carries no DataMember, so serialization never follows it into the Tree graph.
        /// </summary>
        public virtual Tree Customer { get; set; }
    }
}
