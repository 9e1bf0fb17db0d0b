/*
 * Identity converter for types that are stored as they are: each direction rejects null and then
 * hands back the very same instance unchanged.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

public sealed class DtoDefaultConverter<TType> : DtoConverter<TType, TType>
{
    public override TType ToDto(TType objInstance)
    {
        ThrowIf.Argument.IsNull(objInstance);

        return objInstance;
    }

    public override TType FromDto(TType dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return dtoObject;
    }
}
