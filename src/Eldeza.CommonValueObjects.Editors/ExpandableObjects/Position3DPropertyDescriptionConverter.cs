/*
 * Plugs Position3DObject into the struct converter base and carries the
 * CompositePropertyDescriptionConverter attribute. A Position3D property is then shown as an
 * expandable node with X, Y and Z children.
 */
using Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects;

[CompositePropertyDescriptionConverter]
internal sealed class Position3DPropertyDescriptionConverter : SinglePropertyDescriptionConverterBaseStruct<Position3D>
{
    public Position3DPropertyDescriptionConverter(IConcurrentObjectDescriptionFromPropertiesCreatorProvider objectDescriptionCreatorProvider) : base(objectDescriptionCreatorProvider)
    {
        Guard.ThrowIf.Argument.IsNull(objectDescriptionCreatorProvider, nameof(objectDescriptionCreatorProvider));
    }

    protected override PropertyDescriptionObjectBase CreatePropertyDescriptionObject(IPropertyDescription propertyDescription, Position3D? propertyDescriptionObject)
    {
        Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));

        // A null value gives an empty wrapper; the first edit then fills the two untouched axes
        // with zero.
        return new Position3DObject(propertyDescription, propertyDescriptionObject);
    }
}
