/*
 * Registers a property-grid view model, one per request inside a project lifetime scope, which
 * hands its editor resolvers and modal window service to ConcurrentPropertyGridViewModel and adds
 * no behaviour of its own.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.TableView.Visualization.Implementation.Resources;
using Eldeza.TableView.Visualization.ViewModels;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Guard;

namespace Eldeza.TableView.Visualization.Implementation;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFilterByPropertyConditionPropertyGridViewModel :
    ConcurrentPropertyGridViewModel, IConcurrentFilterByPropertyConditionPropertyGridViewModel
{
    public ConcurrentFilterByPropertyConditionPropertyGridViewModel(
        IReadOnlyList<IEditorResolver> editorResolvers,
        IModalWindowService modalWindowService)
        : base(editorResolvers, modalWindowService)
    {
        // The base constructor has already received both arguments when these checks run, so they
        // apply only after it returns.
        ThrowIf.Argument.IsNull(modalWindowService);
        ThrowIf.Argument.IsNull(editorResolvers);
    }
}
