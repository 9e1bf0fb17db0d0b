/*
 * Supplies the two editable child properties shown when an object that pairs a volumetric flow
 * with a pressure is expanded. BuildPrimitivePropertyDescriptions checks its inputs and returns
 * the flow entry, then the pressure entry. Each entry is backed by a value provider whose getter
 * and setter lambdas read and write the given object directly, so an edit in a child row changes
 * that same instance. Both children copy the parent description's read-only and browsable state.
 */
using Eldeza.CommonValueObjects.Editors.Resources;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.PropertyPage.Interfaces;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Common.ValueObjects.HVAC;
using System.Collections.Generic;

namespace Eldeza.CommonValueObjects.Editors.ExpandableObjects.ObjectDescriptionCreators;

/// <summary>
/// The container attribute ties each instance of this creator to the lifetime scope matching
/// IApplicationLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    public class ConcurrentVolumetricFlowPressurePairCollectionObjectDescriptionFromPropertiesCreator :
        ConcurrentObjectDescriptionFromPropertiesCreatorBase<VolumetricFlowPressurePairCollectionObject>
    {
        /// <summary>
        /// This overrides the base class hook. The array order, flow then pressure, agrees with the
        /// property orders 0 and 1 set by the two builders.
        /// </summary>
        protected override IReadOnlyList<IPropertyDescription> BuildPrimitivePropertyDescriptions(
            IPropertyDescription propertyDescription, VolumetricFlowPressurePairCollectionObject propertyDescriptionObject)
        {
            // Both checks run before either builder is called, so no partial list is built from a
            // null parent or object.
            Guard.ThrowIf.Argument.IsNull(propertyDescription, "propertyDescription");
            Guard.ThrowIf.Argument.IsNull(propertyDescriptionObject, "propertyDescriptionObject");

            var volumetricFlowDescription = BuildVolumetricFlowDescription(propertyDescription,
                propertyDescriptionObject);
            var pressureDescription = BuildPressureDescription(propertyDescription, propertyDescriptionObject);

            return new[]
            {
                volumetricFlowDescription, pressureDescription
            };
        }

        private static ValueProviderPropertyDescription BuildVolumetricFlowDescription(IPropertyDescription propertyDescription,
            VolumetricFlowPressurePairCollectionObject volumetricFlowPressurePairCollectionObject)
        {
            // The lambdas capture the object itself, so each read sees its current value. The
            // setter unboxes to VolumetricFlow?: null clears the value, a boxed VolumetricFlow
            // sets it, and any other boxed type throws InvalidCastException.
            var concurrentExpandableObjectValueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof (VolumetricFlow?), () => volumetricFlowPressurePairCollectionObject.VolumetricFlow,
                                                         value =>
                                                         volumetricFlowPressurePairCollectionObject.VolumetricFlow =
                                                         (VolumetricFlow?)value);

            // The localized VolumetricFlow string serves as both the display name and the
            // description. Order 0 under the default usage context places this row first.
            return PropertyDescription.ValueProvider.New(Strings.VolumetricFlow,
                                                         concurrentExpandableObjectValueProvider)
                .WithDescription(Strings.VolumetricFlow).WithPropertyOrder(new PropertyOrder(0, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }

        private static ValueProviderPropertyDescription BuildPressureDescription(IPropertyDescription propertyDescription,
            VolumetricFlowPressurePairCollectionObject volumetricFlowPressurePairCollectionObject)
        {
            // This follows the same pattern as the flow provider, with the same null and cast
            // rules applied to Pressure?.
            var concurrentExpandableObjectValueProvider = new ConcurrentExpandableObjectValueProvider(propertyDescription,
                typeof (Pressure?), () => volumetricFlowPressurePairCollectionObject.Pressure,
                                                         value =>
                                                         volumetricFlowPressurePairCollectionObject.Pressure =
                                                         (Pressure?)value);

            // Order 1 places pressure after flow. As with flow, the row takes the parent's
            // read-only and browsable flags, so the child matches its parent's editability and
            // visibility settings.
            return PropertyDescription.ValueProvider.New(Strings.Pressure,
                                                         concurrentExpandableObjectValueProvider)
                .WithDescription(Strings.Pressure).WithPropertyOrder(new PropertyOrder(1, UsageContextEnum.Default))
                .WithValueEditorReadonlyState(propertyDescription.IsValueEditorReadOnly)
                .WithBrowsableState(propertyDescription.IsBrowsable)
                .Build();
        }
    }
