/*
 * Turns a SpeedPressurePairCollectionObject into two editable child entries, speed and pressure,
 * for the expandable-object property page. After both arguments pass their null checks, one
 * builder per value wraps a typed getter and setter in a ConcurrentExpandableObjectValueProvider.
 * The display names and descriptions come from the Strings resources rather than fixed text. Each
 * child takes the read-only and browsable state of the parent description.
 */
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

using System.Collections.Generic;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Pressure = Prisarix.Common.ValueObjects.Common.Pressure;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators
{
    using PropertyPage.Interfaces;

    [InstancePerMatchingLifetimeScopeAttribute(typeof(IApplicationLifetimeTag))]
    public class ConcurrentSpeedPressurePairCollectionObjectDescriptionFromPropertiesCreator : ConcurrentObjectDescriptionFromPropertiesCreatorBase<SpeedPressurePairCollectionObject>
    {
        /// <summary>
        /// Speed comes before pressure in the returned array, matching the order values 0 and 1
        /// given by the builders.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(IPropertyDescription propertyDescription,
            SpeedPressurePairCollectionObject propertyDescriptionObject)
        {
            Guard.ThrowIf.Argument.IsNull(propertyDescription, nameof(propertyDescription));
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, nameof(propertyDescriptionObject));

            ValueProviderPropertyDescription speedPropertyDescription =
                BuildSpeedDescription(propertyDescription,
                    propertyDescriptionObject);
            ValueProviderPropertyDescription pressurePropertyDescription =
                BuildPressureDescription(propertyDescription,
                    propertyDescriptionObject);
            return new[] { speedPropertyDescription, pressurePropertyDescription };
        }

        /// <summary>
        /// The setter casts to Speed?, so null clears the speed and a value of another type throws
        /// InvalidCastException.
        /// </summary>
        private static ValueProviderPropertyDescription BuildSpeedDescription(IPropertyDescription propertyDescription,
            SpeedPressurePairCollectionObject speedPressurePairCollectionObject)
        {            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Speed?),
                () => speedPressurePairCollectionObject.Speed,
                value => speedPressurePairCollectionObject.Speed = (Speed?)value
            );
            // The same resource string is used as both the name and the description. Order 0 makes
            // speed the first entry.
            return PropertyDescription.ValueProvider.New(Strings.Speed, valueProvider)
                .WithDescription(Strings.Speed)
                .WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        /// <summary>
        /// The getter and setter act on the object passed in, so an edit changes the Pressure field
        /// of that pair.
        /// </summary>
        private static ValueProviderPropertyDescription BuildPressureDescription(IPropertyDescription propertyDescription,
            SpeedPressurePairCollectionObject speedPressurePairCollectionObject)
        {
            var valueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof(Pressure?),
                () => speedPressurePairCollectionObject.Pressure,
                value => speedPressurePairCollectionObject.Pressure = (Pressure?)value
            );
            // Order 1 lists pressure after speed. The parent's read-only and browsable flags carry
            // over unchanged.
            return PropertyDescription.ValueProvider.New(Strings.Pressure, valueProvider)
                .WithDescription(Strings.Pressure)
                .WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }
    }
}
