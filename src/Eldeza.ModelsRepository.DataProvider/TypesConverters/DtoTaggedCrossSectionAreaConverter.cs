/*
 * Maps TaggedCrossSectionArea to its DTO and back by delegating to the DTO's constructor and
 * ToTaggedCrossSectionArea. Each direction first guards its argument against null.
 */
using Eldeza.HVAC.ValueObjects;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

internal sealed class DtoTaggedCrossSectionAreaConverter : DtoConverter<TaggedCrossSectionArea, DtoTaggedCrossSectionArea>
{
    public override DtoTaggedCrossSectionArea ToDto(TaggedCrossSectionArea objInstance)
    {
        Guard.ThrowIf.Argument.IsNull(objInstance);
        return new DtoTaggedCrossSectionArea(objInstance);
    }

    public override TaggedCrossSectionArea FromDto(DtoTaggedCrossSectionArea dtoObject)
    {
        Guard.ThrowIf.Argument.IsNull(dtoObject);
        return dtoObject.ToTaggedCrossSectionArea();
    }
}
