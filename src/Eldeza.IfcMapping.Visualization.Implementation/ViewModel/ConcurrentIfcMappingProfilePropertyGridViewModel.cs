/*
 * Property grid view model for the IFC mapping profile editor with no behaviour of its own: it
 * passes its editor resolvers and modal window service to ConcurrentPropertyGridViewModel and then
 * checks both for null.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Wpf;
using Eldeza.IfcMapping.Visualization.ViewModel;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;
using Guard;
using System.Collections.Generic;

namespace Eldeza.IfcMapping.Visualization.Implementation.ViewModel
{
    [InstancePerRequest(typeof(Eldeza.Core.Container.LifetimeScopes.IProjectLifetimeTag))]
    internal sealed class ConcurrentIfcMappingProfilePropertyGridViewModel : global::Eldeza.PropertyPage.Gui.PropertyGrid.ConcurrentPropertyGridViewModel, global::Eldeza.IfcMapping.Visualization.ViewModel.IConcurrentIfcMappingProfilePropertyGridViewModel
    {
        public ConcurrentIfcMappingProfilePropertyGridViewModel(
            IReadOnlyList<IEditorResolver> editorResolvers,
            IModalWindowService modalWindowService)
            : base(editorResolvers, modalWindowService)
        {
            // The base constructor runs before this body, so a null argument reaches the base
            // before these guards can reject it.
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));
            Guard.ThrowIf.Argument.IsNull(editorResolvers, nameof(editorResolvers));
        }
    }
}
