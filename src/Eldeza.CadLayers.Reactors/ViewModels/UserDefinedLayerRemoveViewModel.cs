/*
 * Holds the user's answer when a layer in use is removed: the removed layer and the offered layers
 * are fixed at construction, while the two choice flags and the chosen layer name are set
 * afterwards and read back through the interface.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadLayers.Reactors.ViewModels;

/// <inheritdoc cref="IUserDefinedLayerRemoveViewModel"/>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class UserDefinedLayerRemoveViewModel : IUserDefinedLayerRemoveViewModel
{
    public UserDefinedLayerRemoveViewModel(string removedLayerName, ConstantList<string> availableLayersNames)
    {
        Guard.ThrowIf.Argument.IsNull(removedLayerName);
        // ConstantList is a struct and cannot be null, so a default, uninitialized list is what
        // gets rejected here.
        Guard.ThrowIf.Argument.IsStructNotInitialized(availableLayersNames.IsValid, nameof(availableLayersNames));

        RemovedLayerName = removedLayerName;
        AvailableLayersNames = availableLayersNames;
    }

    /// <summary> The removed layer. </summary>
    public string RemovedLayerName { get; }

    /// <summary> The layers the instances may move to, sorted. </summary>
    public ConstantList<string> AvailableLayersNames { get; }

    /// <summary>
    /// ResetLayer and SelectNewLayer are set independently; nothing in this class keeps them
    /// exclusive.
    /// </summary>
    public bool ResetLayer { get; set; }

    public bool SelectNewLayer { get; set; }

    public string? SelectedLayerName { get; set; }
}
