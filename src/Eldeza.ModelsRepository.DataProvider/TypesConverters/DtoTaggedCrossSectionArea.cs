/*
 * Keeps a tagged cross-section area in serializable form. The constructor stores the area as a
 * plain double in square meters and copies the tag. ToTaggedCrossSectionArea rebuilds the value
 * through Area.CreateOrThrow.
 */
using Eldeza.HVAC.ValueObjects;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypesConverters;

[Serializable]
public sealed class DtoTaggedCrossSectionArea
{
    public DtoTaggedCrossSectionArea()
    {
    }

    public DtoTaggedCrossSectionArea(TaggedCrossSectionArea taggedArea)
    {
        Guard.ThrowIf.Argument.IsNull(taggedArea);
        AreaInSquareMeters = ValueObjectsAccess.SquareMeter.ValueInSquareMeter(taggedArea.CrossSectionArea.SquareMeter);
        Tag = taggedArea.Tag;
    }

    public TaggedCrossSectionArea ToTaggedCrossSectionArea() =>
        new(Area.CreateOrThrow(ValueObjectsAccess.SquareMeter.FromSquareMeter(AreaInSquareMeters)), Tag);

    /// <summary>
    /// Always in square meters; 0.25 here reads back as 0.25 m².
    /// </summary>
    public double AreaInSquareMeters { get; set; }
    public ConnectionPointTag Tag { get; set; }
}
