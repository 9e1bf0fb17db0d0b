/*
 * Splits a Vector3Object into three editable child entries, X, Y and Z, for an expandable editor
 * on the property page. Unlike the position creators, the values here are plain nullable doubles
 * with no unit type. After null checks on both arguments, each axis builder binds a getter and
 * setter on the same object through a ConcurrentExpandableObjectValueProvider. The fluent chain
 * then names the entry, sets its order and copies the parent's read-only and browsable state.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;


namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    using PropertyPage.Interfaces;

    /// <summary>
    /// The class has no fields, so the instance kept for the IApplicationLifetimeTag scope holds
    /// nothing specific to any one vector.
    /// </summary>
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IApplicationLifetimeTag))]
    public class ConcurrentVector3ObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<Vector3Object>
    {
        /// <summary>
        /// Builds the three axes in X, Y, Z order, which matches their order values 0, 1 and 2. A
        /// null argument throws before any builder runs.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription,
            Vector3Object propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, nameof(propertyDescriptionObject));

            ValueProviderPropertyDescription xCoordinatePropertyDescription =
                BuildXCoordinateDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription yCoordinatePropertyDescription =
                BuildYCoordinateDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription zCoordinatePropertyDescription =
                BuildZCoordinateDescription(propertyDescription,
                    propertyDescriptionObject);

            return new[] { xCoordinatePropertyDescription, yCoordinatePropertyDescription, zCoordinatePropertyDescription};
        }

        /// <summary>
        /// typeof(double?) tells the provider the value type. The setter's cast accepts null to
        /// clear ZCoordinate, but a boxed value that is not a double, even a float or int, throws
        /// InvalidCastException because unboxing needs the exact type.
        /// </summary>
        private static ValueProviderPropertyDescription BuildZCoordinateDescription(IPropertyDescription propertyDescription,
            Vector3Object vector3Object)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(double?),
                () => vector3Object.ZCoordinate,
                value => vector3Object.ZCoordinate = (double?)value
            );
            // Order 2 makes Z the last of the three entries in the default usage context.
            return PropertyDescription.ValueProvider.New("Z", valueProvider)
                .WithDescription("Z")
                .WithPropertyOrder(new PropertyOrder(2, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The getter reads YCoordinate each time it is called, so the editor always shows the
        /// value currently on the object.
        /// </summary>
        private static ValueProviderPropertyDescription BuildYCoordinateDescription(IPropertyDescription propertyDescription,
            Vector3Object vector3Object)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(double?),
                () => vector3Object.YCoordinate,
                value => vector3Object.YCoordinate = (double?)value
            );
            // Order 1 puts Y between X and Z, with read-only and browsable flags taken from the
            // parent.
            return PropertyDescription.ValueProvider.New("Y", valueProvider)
                .WithDescription("Y")
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// X uses the same double? binding as Y and Z, differing only in the property it reads and
        /// writes.
        /// </summary>
        private static ValueProviderPropertyDescription BuildXCoordinateDescription(IPropertyDescription propertyDescription,
            Vector3Object vector3Object)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(double?),
                () => vector3Object.XCoordinate,
                value => vector3Object.XCoordinate = (double?)value
            );
            // Order 0 lists X first. If the parent is read-only, this editor is read-only as well.
            return PropertyDescription.ValueProvider.New("X", valueProvider)
                .WithDescription("X")
                .WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }
    }
}
