/*
 * Supplies product group view models for manual trace routing. It delegates to
 * JointElementProductGroupViewModelCreator with the joint elements catalog captured at
 * construction, plus the caller's filter and check-changed callback. This class keeps no cache, so
 * each call goes to the creator again.
 */
using Eldeza.JointElementsSelectionProfile.Data;
using Eldeza.TraceRouting.Controls;
using Eldeza.TraceRouting.DataCache;

namespace Eldeza.CadManualTraceRouting.Commands.ViewModels;

internal sealed class ManualTraceRoutingProductGroupViewModelsProvider : ITraceRoutingProductGroupViewModelsProvider
{
    private readonly JointElementsCatalog _jointElementsCatalog;

    public ManualTraceRoutingProductGroupViewModelsProvider(
        JointElementsCatalog jointElementsCatalog )
    {
        Guard.ThrowIf.Argument.IsNull( jointElementsCatalog );

        _jointElementsCatalog = jointElementsCatalog;
    }

    public IReadOnlyList<TraceRoutingProductGroupViewModel> GetAvailableProductGroups(
        IRoutedProductFilter productFilter,
        Action onProductCheckChanged )
    {
        Guard.ThrowIf.Argument.IsNull( productFilter );
        // The callback is passed on to the groups, which call it when a product's check state
        // changes.
        Guard.ThrowIf.Argument.IsNull( onProductCheckChanged );

        return
            JointElementProductGroupViewModelCreator.CreateAllJointElementGroups(
                _jointElementsCatalog,
                productFilter,
                onProductCheckChanged );
    }
}
