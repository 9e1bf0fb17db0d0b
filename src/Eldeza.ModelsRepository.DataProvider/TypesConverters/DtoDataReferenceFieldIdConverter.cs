/*
 * Converter pairing DataReferenceFieldId with DtoDataReferenceFieldId. ToDto wraps the id in a new
 * DTO, and FromDto delegates to the DTO, which throws if its name was never set; both reject a
 * null argument.
 */
using Eldeza.Container;
using Eldeza.Infrastructure.Model;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters
{
    sealed class DtoDataReferenceFieldIdConverter : DtoConverter<DataReferenceFieldId, DtoDataReferenceFieldId>
    {
        public override DtoDataReferenceFieldId ToDto(DataReferenceFieldId objInstance)
		{
			Guard.ThrowIf.Argument.IsNull(objInstance, nameof(objInstance));
			return new DtoDataReferenceFieldId(objInstance);
		}

		public override DataReferenceFieldId FromDto(DtoDataReferenceFieldId dtoObject)
		{
			Guard.ThrowIf.Argument.IsNull(dtoObject, nameof(dtoObject));
			return dtoObject.ToDataReferenceFieldId();
		}
    }
}
