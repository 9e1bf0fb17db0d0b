/*
 * Property grid view model for the table view that adds nothing to its base class except container
 * registration per request in the project scope and null checks on its two dependencies.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewPropertyGridViewModel : ConcurrentPropertyGridViewModel, IConcurrentTableViewPropertyGridViewModel
{
    public ConcurrentTableViewPropertyGridViewModel(
        IReadOnlyList<IEditorResolver> editorResolvers,
        IModalWindowService modalWindowService)
        : base(editorResolvers, modalWindowService)
    {
        // These checks run only after the base constructor has already received both arguments.
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(editorResolvers);
    }
}
