/*
 * Defines a person with contact fields and the Tree nodes linked to that person; the copy helper
 * carries only the five scalar fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace PrivaRen.Database.Structure
{
    [DataContract]
    public class Person
    {
        /// <summary>
        /// The Trees set starts empty, so it is never null on a new Person; the copy helper also
        /// leaves it empty.
        /// </summary>
        public Person()
        {
            Trees = new HashSet<Tree>();
        }

        public static Person CreateStandAloneObject(Person Entity)
        {
            return new Person
            {
                Email = Entity.Email,
                Name = Entity.Name,
                PersonId = Entity.PersonId,
                PhoneNumber = Entity.PhoneNumber,
                Surrname = Entity.Surrname
            };
        }



        [System.ComponentModel.DataAnnotations.KeyAttribute]
        [DataMember]
        public Int64 PersonId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        [DataMember]
        public string Surrname { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// Excluded from serialization, so a serialized Person never brings its trees along.
        /// </summary>
        [IgnoreDataMember]
        public virtual ICollection<Tree> Trees { get; set; }
    }
}
