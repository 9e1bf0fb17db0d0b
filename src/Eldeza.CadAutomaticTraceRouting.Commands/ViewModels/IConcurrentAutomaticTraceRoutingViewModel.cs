/*
 * Declares the routing view model contract: one asynchronous CadTask operation, a settable
 * routing-active flag, and three child view models for straight-element cutting settings, the
 * products tree and joint-element selection profiles.
 */
using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.CadCommands;
using Eldeza.CadPlatform.Tasks;
using Eldeza.CadTraceRouting.Common.JointElementSelectionProfile;
using Eldeza.Interceptors;
using Eldeza.TraceRouting.Controls;

namespace Eldeza.CadAutomaticTraceRouting.Commands.ViewModels;

internal interface IConcurrentAutomaticTraceRoutingViewModel
{
    /// <summary>
    /// Takes the same command environment provider and document parameters that the variant
    /// selection view model needs for its preview session, plus the terminal connections and trace
    /// parameters.
    /// </summary>
    CadTask GetTraceRoutesAndAskToSelectOneVariantAsync(
        CadCommandEnvironmentProvider commandEnvironmentProvider,
        ProjectDocumentCommandParameters commandParameters,
        AutomaticTraceRouteTerminalConnections terminalConnections,
        AutomaticTraceParameters traceParameters);

    bool IsRoutingActive { get; set; }

    StraightElementCuttingSettingsViewModel StartAndEndStraightElementCuttingSettingsViewModel { get; }
    ITraceRoutingProductsTreeViewModel AvailableTraceRoutingProductsViewModel { get; }
    IJointElementsSelectionProfilesViewModel JointElementsSelectionProfilesViewModel { get; }
}
