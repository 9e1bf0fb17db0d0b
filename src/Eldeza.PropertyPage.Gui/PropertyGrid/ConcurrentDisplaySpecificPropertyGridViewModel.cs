using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.PropertyPage.Interfaces;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.PropertyPage.Gui.PropertyGrid;

/// <summary>
/// The property grid of objects given by their ids: its own description holder (one per request) describes them, and
/// each description it makes is shown. Written from its caller (Eldeza.CadProjectDemo.Commands's RepeatAlongAxisCadCommand).
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentDisplaySpecificPropertyGridViewModel : ConcurrentPropertyGridViewModel,
    IConcurrentDisplaySpecificPropertyGridViewModel
{
    private readonly IConcurrentPropertyPageObjectDescriptionHolder _descriptionHolder;

    public ConcurrentDisplaySpecificPropertyGridViewModel(
        IReadOnlyList<IEditorResolver> editorResolvers,
        IModalWindowService modalWindowService,
        IConcurrentPropertyPageObjectDescriptionHolder descriptionHolder)
        : base(editorResolvers, modalWindowService)
    {
        Guard.ThrowIf.Argument.IsNull(descriptionHolder);

        _descriptionHolder = descriptionHolder;
        _descriptionHolder.ObjectDescriptionChanged += (_, e) => ObjectDescription = e.ObjectDescription;
    }

    /// <inheritdoc />
    public Task CreateNewObjectDescriptionFromIdsAsync(IReadOnlySet<SelectionSetTuple> selectionSetTuples)
    {
        Guard.ThrowIf.Argument.IsNull(selectionSetTuples);

        return _descriptionHolder.CreateNewObjectDescriptionAsync(selectionSetTuples);
    }
}
