/*
 * Property grid view model for the profile editor that passes the editor resolvers and modal
 * window service to ConcurrentPropertyGridViewModel and adds only null checks.
 */
using System.Collections.Generic;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using Eldeza.JointElementsSelectionProfile.Visualization.ViewModel;
using Eldeza.PropertyPage.Gui.PropertyGrid;
using Eldeza.Xceed.Wpf.Toolkit.PropertyGrid.Implementation;

namespace Eldeza.JointElementsSelectionProfile.Visualization.Implementation.ViewModel;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentJointElementsSelectionProfilePropertyGridViewModel : ConcurrentPropertyGridViewModel,
    IConcurrentJointElementsSelectionProfilePropertyGridViewModel
{
    public ConcurrentJointElementsSelectionProfilePropertyGridViewModel(
        IReadOnlyList<IEditorResolver> editorResolvers,
        IModalWindowService modalWindowService
    ) : base(editorResolvers, modalWindowService)
    {
        // The base constructor has already received both arguments by the time these checks run.
        Guard.ThrowIf.Argument.IsNull(modalWindowService);
        Guard.ThrowIf.Argument.IsNull(editorResolvers);
    }
}
