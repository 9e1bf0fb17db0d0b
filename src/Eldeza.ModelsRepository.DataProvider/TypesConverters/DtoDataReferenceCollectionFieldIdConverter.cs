/*
 * Plugs DtoDataReferenceCollectionFieldId into the DtoConverter pattern. ToDto wraps a model id in
 * a new DTO, and FromDto rebuilds the id through the DTO's own method, each after rejecting a null
 * argument.
 */
using Eldeza.Container;
using Eldeza.Infrastructure.Model;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    sealed class DtoDataReferenceCollectionFieldIdConverter : DtoConverter<DataReferenceCollectionFieldId, DtoDataReferenceCollectionFieldId>
    {
        public override DtoDataReferenceCollectionFieldId ToDto(DataReferenceCollectionFieldId objInstance)
		{
			Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
			return new DtoDataReferenceCollectionFieldId(objInstance);
		}

		public override DataReferenceCollectionFieldId FromDto(DtoDataReferenceCollectionFieldId dtoObject)
		{
			Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
			return dtoObject.ToDataReferenceCollectionFieldId();
		}
    }
}
