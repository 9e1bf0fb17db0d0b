/*
 * Breaks a Position3DObject into three child property entries, X, Y and Z, for an expandable
 * editor on the property page. The override validates its inputs and then builds the axes one at a
 * time. Each builder binds a nullable Meter getter and setter on the shared object to a
 * ConcurrentExpandableObjectValueProvider and finishes the description with a fluent chain. The
 * chain copies the parent's read-only and browsable flags, so the children never differ from their
 * parent on those two settings.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;

using Prisarix.Common.InternationalSystemOfUnits;
namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    using PropertyPage.Interfaces;

    /// <summary>
    /// No instance state is kept, so sharing this creator within the IApplicationLifetimeTag scope
    /// does not mix data between described objects.
    /// </summary>
    [InstancePerMatchingLifetimeScopeAttribute(typeof(IApplicationLifetimeTag))]
    public class ConcurrentPosition3DObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<Position3DObject>
    {
        /// <summary>
        /// Both arguments must be non-null, and the guards reject either before the builders run.
        /// The result array is fixed at three entries in X, Y, Z order.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription,
            Position3DObject propertyDescriptionObject)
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
        /// The provider gets typeof(Meter?) as the value type, and the setter casts back to Meter?.
        /// An incoming null therefore clears ZCoordinate, and any other type throws at the cast.
        /// </summary>
        private static ValueProviderPropertyDescription BuildZCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DObject position3DCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => position3DCollectionObject.ZCoordinate,
                value => position3DCollectionObject.ZCoordinate = (Meter?)value
            );
            // PropertyOrder 2 in the default usage context ranks Z last among the three axes.
            return PropertyDescription.ValueProvider.New("Z", valueProvider)
                .WithDescription("Z")
                .WithPropertyOrder(new PropertyOrder(2, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The getter is re-evaluated on every read, so edits made elsewhere to YCoordinate show up
        /// without rebuilding this description.
        /// </summary>
        private static ValueProviderPropertyDescription BuildYCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DObject position3DCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Meter?),
                () => position3DCollectionObject.YCoordinate,
                value => position3DCollectionObject.YCoordinate = (Meter?)value
            );
            // Order 1 puts Y between X and Z. The read-only and browsable flags mirror the parent
            // description.
            return PropertyDescription.ValueProvider.New("Y", valueProvider)
                .WithDescription("Y")
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The X axis uses the same Meter? binding as Y and Z, and order 0 makes it the first
        /// entry.
        /// </summary>
        private static ValueProviderPropertyDescription BuildXCoordinateDescription(IPropertyDescription propertyDescription,
            Position3DObject position3DCollectionObject)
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
