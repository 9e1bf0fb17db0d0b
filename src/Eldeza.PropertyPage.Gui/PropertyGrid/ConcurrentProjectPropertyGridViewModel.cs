using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.PropertyPage.Interfaces;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// The project's property grid view model, one per project: the description of the objects it shows, set from the
/// property page's back end on the UI dispatcher.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectPropertyGridViewModel : IConcurrentProjectPropertyGridViewModel
{
    private volatile ObjectDescription? _objectDescription;

    public ObjectDescription? ObjectDescription
    {
        get => _objectDescription;
        set => _objectDescription = value;
    }
}
