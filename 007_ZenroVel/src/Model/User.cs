/*
 * Entity for an application user: a login, a password and a type, plus the mail account settings
 * (address, password, host, port and SSL flag). All of these are data members.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;
namespace ZenroVel.Model
{
    [DataContract]
    public class User
    {
        [DataMember]
        [Key]
        public long Id { get; set; }
        [DataMember]
        public Nullable<int> Type { get; set; }
        [DataMember]
        public string Login { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public string EmailPassword { get; set; }
        /// <summary>
        /// UseSSL and EmailPort are nullable, so a stored user may have no value for either.
        /// </summary>
        [DataMember]
        public Nullable<bool> UseSSL { get; set; }
        [DataMember]
        public string EmailHost { get; set; }
        [DataMember]
        public Nullable<int> EmailPort { get; set; }
    }
}
