/*
 * Key/value result row of a medical test, adding a DUTValue and a description. The nullable
 * MedicalTestID allows rows with no test, and the navigation to the test is not serialized.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace ZenroVel.Model
{
    [DataContract]
    public class MedicalResults
    {
	[DataMember]
	[Key]
	public long Id { get; set; }

	[DataMember]
	public long? MedicalTestID { get; set; }
	
	[DataMember]
	public string Key { get; set; }
	
	[DataMember]
	public string Value { get; set; }

	[DataMember]
	public string DUTValue { get; set; }
	
	[DataMember]
	public string Description { get; set; }

	[ForeignKey("MedicalTestID")]
	public virtual MedicalTest MedicalTest { get; set; }
    }
}
