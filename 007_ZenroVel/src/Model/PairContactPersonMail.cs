/*
 * Serializable pair that carries a CoontactPerson and a LoggedMail together in data contracts. It
 * declares no Key and no Table.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Data.Entity;
using System.Runtime.Serialization;

namespace ZenroVel.Model
{
    [DataContract]
    public class PairContactPersonMail
    {
        [DataMember]
        public CoontactPerson Person { get; set; }
        [DataMember]
        public LoggedMail Mail { get; set; }
        public PairContactPersonMail(){}
    }
}
