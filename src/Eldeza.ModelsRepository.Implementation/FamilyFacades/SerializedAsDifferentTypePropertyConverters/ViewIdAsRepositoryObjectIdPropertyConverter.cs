/*
 * Maps a ViewId property to a stored RepositoryObjectId and back. Reading builds a ViewId from the
 * object id, and writing keeps only DataObjectId.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.FamilyFacades.SerializedAsDifferentTypePropertyConverters;

[SerializedAsDifferentTypeFamilyFacadePropertyConverter]
internal sealed class ViewIdAsRepositoryObjectIdPropertyConverter :
	SerializedAsDifferentTypeFamilyFacadePropertyConverter<RepositoryObjectId, ViewId>
{
	public override ViewId FromSerializedValue(RepositoryObjectId value)
	{
		Guard.ThrowIf.Argument.IsNull( value, nameof( value ) );

		return new ViewId( value );
	}

	public override RepositoryObjectId ToSerializedValue(ViewId value)
	{
		// Only a ViewId with an empty context may be written, since the returned DataObjectId
		// alone would lose any context.
		Guard.ThrowIf.Invariant.Failed( value.IsContextEmpty, "ViewId has context" );
		return value.DataObjectId;
	}
}
