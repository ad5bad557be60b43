/*
 * Attachment record with a name and path, optionally tied to one Test through TestID. The Test
 * navigation is not a data member, so only the id is serialized.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZenroVel.Model
{
    [DataContract]
    [Table("Attachment")]
    public class Attachment
    {
	    /// <summary>
	    /// Sets CreationTime to local time for new objects; rows loaded from the database overwrite
	    /// it.
	    /// </summary>
	    public Attachment()
	    {
		    CreationTime = DateTime.Now;
	    }
	[DataMember]
	public long Id { get; set; }
    [DataMember] 
	public string Name { get; set; }
    [DataMember]
    public string Path { get; set; }
    [DataMember]
    public long? TestID { get; set; }
    [DataMember]
    public DateTime CreationTime { get; set; }
	[ForeignKey("TestID")]
	public virtual Test Test { get; set; }
    }
}
