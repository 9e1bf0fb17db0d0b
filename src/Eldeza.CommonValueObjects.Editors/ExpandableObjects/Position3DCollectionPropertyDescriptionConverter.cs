/*
 * Gives the collection converter base its Position3D specifics. New elements start at
 * Position3D.Zero. Each element is wrapped in a Position3DCollectionObject so its coordinates can
 * be edited one at a time.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

[CompositePropertyDescriptionConverter]
internal sealed class Position3DCollectionPropertyDescriptionConverter : CollectionPropertyDescriptionConverterBase<Position3D, Position3DCollectionObject>
{
    public Position3DCollectionPropertyDescriptionConverter(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : base(objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
    }

    /// <summary>
    /// Used as the starting value for a newly added element, so every new row reads (0, 0, 0).
    /// </summary>
    protected override Position3D CreateDefaultCollectionElement()
    {
        return Position3D.Zero;
    }

    protected override Position3DCollectionObject CreateCollectionObjectWrapper(Position3D collectionElement)
    {
        return new Position3DCollectionObject(collectionElement);
    }
}
