/*
 * Maps a ViewId property to and from its stored InstanceId form: reading wraps the InstanceId in a
 * ViewId, and writing converts it back with AsUntyped.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class ViewIdPropertyConverter :
	SerializedAsDifferentTypeFamilyFacadePropertyConverter<InstanceId, ViewId>
{
	public override ViewId FromSerializedValue(InstanceId value) => new( value );

	public override InstanceId ToSerializedValue(ViewId value) => value.AsUntyped();
}
