/*
 * Converts a SelectionProfileJointElementType property to and from its stored FamilyFacadeId form.
 * Reading wraps the id in a new value, and writing stores the value's EquipmentFacadeId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class SelectionProfileJointElementTypePropertyConverter :
	SerializedAsDifferentTypeFamilyFacadePropertyConverter<FamilyFacadeId, SelectionProfileJointElementType>
{
	public override SelectionProfileJointElementType FromSerializedValue(FamilyFacadeId value)
	{
		Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );

		var declarationType = new SelectionProfileJointElementType( value );
		return declarationType;
	}

	public override FamilyFacadeId ToSerializedValue(SelectionProfileJointElementType value)
	{
		// Throws when IsValid is false, so an uninitialized value is never written.
		Guard.ThrowIf.Argument.IsStructNotInitialized( value.IsValid, nameof( value ) );
		return value.EquipmentFacadeId;
	}
}
