using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData;

///<summary>
/// Represents an opaque view element family.
///</summary>
public interface IBlanketObject : IViewDocumentFamily
{
	///<summary>
	/// Represents the value of the <see href="">HiddenAssemblyUnit</see> attribute.
	///</summary>
	[PropertySerializedType(typeof(InstanceId))]
	[FamilyProperty("HiddenModelObject", "HiddenObject", "HiddenObject", PropertyEditMode.Visible)]
	ProductInstanceId HiddenObjectId { get; }
}
