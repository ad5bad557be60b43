/*
 * One key/value result row of an electrical test. The nullable ElectricalTestID lets rows exist
 * without a test. The navigation back to the test is not serialized, so the path from test to
 * results to test does not loop when sent.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ZenroVel.Model
{
    [DataContract]
    public class ElectricalResults
    {
	    public ElectricalResults()
	    {
		    
	    }
	[DataMember]
	[Key]
	public long Id { get; set; }
	
	[DataMember]
    public long? ElectricalTestID { get; set; }
    
    [DataMember]
    public string Key { get; set; }
    
    [DataMember]
    public string Value { get; set; }

	[ForeignKey("ElectricalTestID")]
    public virtual ElectricalTest ElectricalTest { get; set; }
    }
}
