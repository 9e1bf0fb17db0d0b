/*
 * Plugs Position2DObject into the struct converter base and carries the
 * CompositePropertyDescriptionConverter attribute. A Position2D property then turns into an
 * expandable node whose children are the wrapper's X and Y coordinates.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

[CompositePropertyDescriptionConverter]
internal sealed class Position2DPropertyDescriptionConverter : SinglePropertyDescriptionConverterBaseStruct<Position2D>
{
    public Position2DPropertyDescriptionConverter(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : base(objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
    }

    protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(IPropertyDescription propertyDescription, Position2D? propertyDescriptionObject)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        // The value may be null when the property holds nothing; the wrapper then starts empty,
        // and the first coordinate edit fills the other axis with zero.
        return new Position2DObject(propertyDescription, propertyDescriptionObject);
    }
}
