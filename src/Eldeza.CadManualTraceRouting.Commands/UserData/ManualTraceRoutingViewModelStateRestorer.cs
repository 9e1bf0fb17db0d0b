/*
 * Ties the manual trace routing view model to per-project user data for the life of the project
 * scope. When the container resolves a view model, the saved selection profile, options, product
 * and point fixation are pushed into it. A dispose action registered on the same lifetime writes
 * the view model's state back when that lifetime ends. The registration sits in a finally block,
 * so saving is scheduled even if restoring throws.
 */
using System;
using System.Linq;
using Eldeza.CadManualTraceRouting.Commands.ViewModels;
using Eldeza.CadTraceRouting.Common.UserData;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Infrastructure.Model.UserData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.CadManualTraceRouting.Commands.UserData
{
    [ResolveReactor(typeof(IProjectLifetimeTag))]
    internal sealed class ManualTraceRoutingViewModelStateRestorer : ResolveReactor<IConcurrentManualTraceRoutingViewModel>
    {
        private readonly IConcurrentProjectUserDataManager _projectUserDataManager;

        public ManualTraceRoutingViewModelStateRestorer(IConcurrentProjectUserDataManager projectUserDataManager)
        {
            Guard.ThrowIf.Argument.IsNull(projectUserDataManager, nameof(projectUserDataManager));
            
            _projectUserDataManager = projectUserDataManager;
        }

        /// <summary>
        /// Nothing is needed before construction, because all of the work happens once an instance
        /// exists.
        /// </summary>
        public override void OnPreparing(IComponentContext context, Type componentType)
        {
        }

        public override void OnResolving(IComponentContext context, ILifetime lifetime, IConcurrentManualTraceRoutingViewModel instance)
        {
            Guard.ThrowIf.Argument.IsNull(lifetime, nameof(lifetime));
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

            try
            {
                RestoreViewModelState(instance);
            }
            finally
            {
                lifetime.AddDisposeAction(() => { SaveViewModelState(instance); });
            }
        }

        private void RestoreViewModelState(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel)
        {
            var jointElementsSelectionProfileSettings = _projectUserDataManager.GetJointElementsSelectionProfileSettings();
            traceRoutingViewModel.JointElementsSelectionProfilesViewModel.SetSelectedProfileOrDefault(jointElementsSelectionProfileSettings.ProfileId);
            
            var settings = _projectUserDataManager.GetManualTraceRoutingSettings();
            traceRoutingViewModel.RouteAndIncutUsingOnlyExistingAngles = settings.RouteAndIncutUsingOnlyExistingAngles;
            traceRoutingViewModel.SelectedTraceAxisKind = settings.SelectedTraceAxisKind;
            SetSelectedProduct(traceRoutingViewModel, settings.SelectedComponentId);
            RestorePointFixations(traceRoutingViewModel, settings);
        }

        private void SaveViewModelState(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel)
        {
            // The fixation value is stored as plain meters, the inverse of the conversion in
            // RestorePointFixations. With no selected product, or a product without a trace
            // product, the component id is saved as null.
            var settings = new ManualTraceRoutingSettings
            {
                SelectedComponentId = traceRoutingViewModel.SelectedProduct?.TraceProduct?.Id,
                RouteAndIncutUsingOnlyExistingAngles = traceRoutingViewModel.RouteAndIncutUsingOnlyExistingAngles,
                SelectedTraceAxisKind = traceRoutingViewModel.SelectedTraceAxisKind,
                PointFixationIndex = traceRoutingViewModel.SelectedPointFixation.FixationType,
                PointFixationValue = ValueObjectsAccess.Meter.ValueInMeter(traceRoutingViewModel.SelectedPointFixation.Value)
            };

            _projectUserDataManager.SetManualTraceRoutingSettings(settings);
            // Recent product ids and the selection profile are written to separate user data
            // entries alongside the main settings.
            _projectUserDataManager.SetRecentTraceProducts(traceRoutingViewModel.AllRecentTraceProductIds);
            
            var profileSettings = new JointElementsSelectionProfileSettings
            {
                ProfileId = traceRoutingViewModel.JointElementsSelectionProfilesViewModel.SelectedProfile.Id
            };
            _projectUserDataManager.SetJointElementsSelectionProfileSettings(profileSettings);
        }

        /// <summary>
        /// Prefers the product whose trace product id matches the saved id, and otherwise the first
        /// entry that has any trace product. When neither exists, the current selection is left
        /// untouched.
        /// </summary>
        private static void SetSelectedProduct(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel, InstanceId? selectedComponentId)
        {
            TraceProductViewModel? selectedProduct = null;

            if (selectedComponentId != null)
            {
                var id = selectedComponentId.GetValueOrDefault();
                selectedProduct = traceRoutingViewModel.TraceProductsAvailableForSelection.FirstOrDefault(entry => entry.TraceProduct?.Id.Equals(id) == true);
            }

            selectedProduct ??= traceRoutingViewModel.TraceProductsAvailableForSelection.FirstOrDefault(entry => entry.TraceProduct != null);
            if (selectedProduct != null)
            {
                traceRoutingViewModel.SelectedProduct = selectedProduct;
            }
        }

        private static void RestorePointFixations(IConcurrentManualTraceRoutingViewModel traceRoutingViewModel, ManualTraceRoutingSettings settings)
        {
            // A saved fixation type that is no longer offered falls back to the first fixation.
            // First throws if the list is empty.
            traceRoutingViewModel.SelectedPointFixation = traceRoutingViewModel.PointFixations.FirstOrDefault(f => f.FixationType == settings.PointFixationIndex) ??
                                                          traceRoutingViewModel.PointFixations.First();

            // The saved value is applied to whichever fixation was chosen, including the fallback,
            // after conversion from meters. For example, a stored 0.5 becomes a half-meter value.
            traceRoutingViewModel.SelectedPointFixation.Value = ValueObjectsAccess.Meter.FromMeter(settings.PointFixationValue);
        }
    }
}
