/*
 * Defines a user entity that holds login credentials and outgoing mail settings and is serialized
 * as a data contract. CreateStandAloneObject copies every stored property, credentials included,
 * into a new instance.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class BRITELINUser
    {
        /// <summary>
        /// Copies all ten properties, so the copy carries Password and EmailPassword exactly as
        /// they are stored in the source.
        /// </summary>
        public static BRITELINUser CreateStandAloneObject(BRITELINUser Entity)
        {
            return new BRITELINUser
            {
                Email = Entity.Email,
                EmailHost = Entity.EmailHost,
                EmailLogin = Entity.EmailLogin,
                EmailPassword = Entity.EmailPassword,
                EmailPort = Entity.EmailPort,
                EnableSsl = Entity.EnableSsl,
                BRITELINUserId = Entity.BRITELINUserId,
                Login = Entity.Login,
                Password = Entity.Password,
                Type = Entity.Type
            };
        }



        [Key, DataMember]
        public long BRITELINUserId { get; set; }

        [DataMember]
        public int Type { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string EmailLogin { get; set; }

        [DataMember]
        public string EmailPassword { get; set; }

        [DataMember]
        public string EmailHost { get; set; }

        [DataMember]
        public int EmailPort { get; set; }

        /// <summary>
        /// The unique index IX_UserLogin rejects a second user with the same Login; the 256 limit
        /// keeps the column bounded, because a string column of unlimited length cannot be indexed.
        /// </summary>
        [DataMember]
        [System.ComponentModel.DataAnnotations.Schema.Index("IX_UserLogin", IsUnique = true)]
        [MaxLength(256)]
        public string Login { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public bool EnableSsl { get; set; }
    }
}
