/*
 * Exposes a concurrent property grid view model for filter conditions. It passes the editor
 * resolvers and modal window service straight to the base grid and adds no behaviour of its own.
 * It is registered per request under the project lifetime tag.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.ExpressionEditor.Visualization.ViewModel;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.ExpressionEditor.Visualization.Implementation
{
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentFilterConditionPropertyGridViewModel : ConcurrentPropertyGridViewModel, IConcurrentFilterConditionPropertyGridViewModel
    {
        public ConcurrentFilterConditionPropertyGridViewModel(
            IReadOnlyList<IEditorResolver> editorResolvers,
            IModalWindowService modalWindowService) : base(editorResolvers, modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService);
            Guard.ThrowIf.Argument.IsNull(editorResolvers);
        }
    }
}
