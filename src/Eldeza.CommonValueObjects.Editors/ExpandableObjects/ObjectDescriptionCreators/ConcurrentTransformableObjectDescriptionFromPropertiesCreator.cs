/*
 * Exposes a TransformableObject as six editable child entries on the property page, namely three
 * position axes and three rotation axes. The override checks that neither argument is null, then
 * runs six builders, each binding one getter and setter pair to a
 * ConcurrentExpandableObjectValueProvider. Position entries use Meter? and go into the Coordinates
 * category, while rotation entries use Angle? and go into the Rotation category. Within each
 * category the order values run 0, 1, 2 for X, Y, Z. Because the names X, Y and Z appear twice,
 * the category is the only thing that tells a position field from a rotation field of the same
 * axis. Every entry inherits the parent description's read-only and browsable state.
 */
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    using PropertyPage.Interfaces;

    /// <summary>
    /// The creator keeps no fields, so one instance in the IApplicationLifetimeTag scope can serve
    /// many objects without sharing state between them.
    /// </summary>
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IApplicationLifetimeTag))]
    public class ConcurrentTransformableObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<TransformableObject>
    {
        /// <summary>
        /// Any null input throws here, before any of the six providers is built.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription,
            TransformableObject propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, nameof(propertyDescriptionObject));

            // The three position builders run first, followed by the three rotation builders.
            ValueProviderPropertyDescription xCoordinatePropertyDescription =
                BuildXPositionDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription yCoordinatePropertyDescription =
                BuildYPositionDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription zCoordinatePropertyDescription =
                BuildZPositionDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription xRotationDescription =
                BuildXRotationDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription yRotationDescription =
                BuildYRotationDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription zRotationDescription =
                BuildZRotationDescription(propertyDescription,
                    propertyDescriptionObject);

            // The array holds positions before rotations. Display order inside each category comes
            // from PropertyOrder, not from this array position.
            return new[] { xCoordinatePropertyDescription, yCoordinatePropertyDescription, zCoordinatePropertyDescription,
                xRotationDescription, yRotationDescription, zRotationDescription};
        }

        /// <summary>
        /// The Angle? cast in the setter passes null through, which clears ZRotation, and throws
        /// for a value of any other type.
        /// </summary>
        private static ValueProviderPropertyDescription BuildZRotationDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Angle?),
                () => transformableObject.ZRotation,
                value => transformableObject.ZRotation = (Angle?)value
            );
            // Named "Z" like the position Z, but placed in the Rotation category with order 2, so
            // it appears as the last rotation axis.
            return PropertyDescription.ValueProvider.New("Z", valueProvider)
                .WithCategoryName(Strings.Rotation)
                .WithDescription("Z")
                .WithPropertyOrder(new PropertyOrder(2, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// Reads and writes YRotation on the given object each time the editor asks, so the
        /// displayed angle is always the current one.
        /// </summary>
        private static ValueProviderPropertyDescription BuildYRotationDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Angle?),
                () => transformableObject.YRotation,
                value => transformableObject.YRotation = (Angle?)value
            );
            // Order 1 within Rotation puts this entry between the X and Z angles.
            return PropertyDescription.ValueProvider.New("Y", valueProvider)
                .WithCategoryName(Strings.Rotation)
                .WithDescription("Y")
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The X angle uses the same Angle? binding as the other two rotation axes.
        /// </summary>
        private static ValueProviderPropertyDescription BuildXRotationDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Angle?),
                () => transformableObject.XRotation,
                value => transformableObject.XRotation = (Angle?)value
            );
            // Order 0 makes this the first entry in the Rotation category. The read-only flag
            // comes from the parent, so the angles lock together with it.
            return PropertyDescription.ValueProvider.New("X", valueProvider)
                .WithCategoryName(Strings.Rotation)
                .WithDescription("X")
                .WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// Position axes use Meter? instead of Angle?, so the editor for this entry expects a
        /// length value.
        /// </summary>
        private static ValueProviderPropertyDescription BuildZPositionDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => transformableObject.ZPosition,
                value => transformableObject.ZPosition = (Meter?)value
            );
            // Placed in the Coordinates category with order 2, so Z follows X and Y there.
            return PropertyDescription.ValueProvider.New("Z", valueProvider)
                .WithCategoryName(Strings.Coordinates)
                .WithDescription("Z")
                .WithPropertyOrder(new PropertyOrder(2, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The getter and setter target YPosition on the captured object, so editing this entry
        /// changes that object's position.
        /// </summary>
        private static ValueProviderPropertyDescription BuildYPositionDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => transformableObject.YPosition,
                value => transformableObject.YPosition = (Meter?)value
            );
            // Order 1 within Coordinates puts Y in the middle, and the browsable flag follows the
            // parent.
            return PropertyDescription.ValueProvider.New("Y", valueProvider)
                .WithCategoryName(Strings.Coordinates)
                .WithDescription("Y")
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The X position binding matches the Y and Z builders except for the property it touches.
        /// </summary>
        private static ValueProviderPropertyDescription BuildXPositionDescription(IPropertyDescription propertyDescription,
            TransformableObject transformableObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => transformableObject.XPosition,
                value => transformableObject.XPosition = (Meter?)value
            );
            // Order 0 lists X first among the coordinates, and the name doubles as the
            // description.
            return PropertyDescription.ValueProvider.New("X", valueProvider)
                .WithCategoryName(Strings.Coordinates)
                .WithDescription("X")
                .WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }
    }
}
