/*
 * Applies a batch of layer assignments, one ProductInstanceLayerChangedEventArgs per instance, in
 * a single fallible command; unlike the reset command, each entry carries its own view.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.Editor.Basic.Events.Layers;

public sealed class SetProductInstancesLayerCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    public SetProductInstancesLayerCommand(ConstantList<ProductInstanceLayerChangedEventArgs> layerChangedEvents)
    {
        // The list is validated through its IsValid flag; each entry's layer name and instance id
        // were already checked when that event args was built.
        ThrowIf.Argument.IsStructNotInitialized(layerChangedEvents.IsValid);
        
        LayerChangedEvents = layerChangedEvents;
    }

    public ConstantList<ProductInstanceLayerChangedEventArgs> LayerChangedEvents { get; }
    
    public string Name
    {
        get { return Strings.SetProductInstancesLayer; }
    }
}
