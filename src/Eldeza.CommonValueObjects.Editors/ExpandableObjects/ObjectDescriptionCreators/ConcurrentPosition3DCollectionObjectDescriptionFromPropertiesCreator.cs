/*
 * Supplies the property page with three editable child entries, X, Y and Z, for a
 * Position3DCollectionObject shown as an expandable object. BuildPrimitivePropertyDescriptions
 * checks both arguments and then calls one builder per axis. Each builder wraps a getter and a
 * setter over the same object in a ConcurrentExpandableObjectValueProvider and turns that provider
 * into a described property through the fluent builder. Every child entry copies the read-only and
 * browsable state of the parent description, so the children follow the parent.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    using PropertyPage.Interfaces;

    /// <summary>
    /// The class holds no fields, so the instance tied to the scope tagged by
    /// IApplicationLifetimeTag carries no state from one described object to the next.
    /// </summary>
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IApplicationLifetimeTag))]
    public class ConcurrentPosition3DCollectionObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<Position3DCollectionObject>
    {
        /// <summary>
        /// Returns the entries in X, Y, Z order, which matches the order values 0, 1 and 2 set by
        /// the builders. A null argument throws before any provider is created.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription,
            Position3DCollectionObject propertyDescriptionObject)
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
        /// The lambdas read and write ZCoordinate each time they run, so the editor always sees the
        /// value current at that moment. The setter's cast lets null through, which clears the
        /// coordinate, but a value that is not a Meter throws InvalidCastException.
        /// </summary>
        private static ValueProviderPropertyDescription BuildZCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DCollectionObject position3DCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => position3DCollectionObject.ZCoordinate,
                value => position3DCollectionObject.ZCoordinate = (Meter?)value
            );
            // Order 2 places Z after X and Y in the default usage context, and the name also
            // serves as the description.
            return PropertyDescription.ValueProvider.New("Z", valueProvider)
                .WithDescription("Z")
                .WithPropertyOrder(new PropertyOrder(2, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// Follows the same pattern as the Z builder, but for YCoordinate, with order 1 so it sits
        /// between X and Z.
        /// </summary>
        private static ValueProviderPropertyDescription BuildYCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DCollectionObject position3DCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => position3DCollectionObject.YCoordinate,
                value => position3DCollectionObject.YCoordinate = (Meter?)value
            );
            return PropertyDescription.ValueProvider.New("Y", valueProvider)
                .WithDescription("Y")
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// X gets order 0 so it is listed first. Like the other axes, it takes
        /// IsValueEditorReadOnly and IsBrowsable from the parent, so a read-only parent also locks
        /// this field.
        /// </summary>
        private static ValueProviderPropertyDescription BuildXCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DCollectionObject position3DCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => position3DCollectionObject.XCoordinate,
                value => position3DCollectionObject.XCoordinate = (Meter?)value
            );
            return PropertyDescription.ValueProvider.New("X", valueProvider)
                .WithDescription("X")
                .WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }
    }
}
