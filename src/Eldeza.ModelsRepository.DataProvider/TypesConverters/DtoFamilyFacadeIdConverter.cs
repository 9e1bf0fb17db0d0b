/*
 * Stores a FamilyFacadeId as the string form of its Guid and parses it back with the Guid string
 * constructor, which throws on text that is not a Guid.
 */
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoFamilyFacadeIdConverter
    : DtoConverter<FamilyFacadeId, string>
{
    public override string ToDto(FamilyFacadeId objInstance)
    {
        ThrowIf.Argument.IsNull(objInstance);

        return ((Guid)objInstance).ToString();
    }

    public override FamilyFacadeId FromDto(string dtoObject)
    {
        ThrowIf.Argument.IsNull(dtoObject);

        return new (new Guid(dtoObject));
    }
}
