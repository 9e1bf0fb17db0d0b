/*
 * Connects the shared palette lifecycle to the specification view model. The constructor hands the
 * base class its dependencies and the palette title. The two public methods forward to the base
 * show and remove logic. The opened-view hook publishes an open event for the shown id. One
 * instance is created per matching project lifetime scope, so each project scope gets its own
 * palette manager.
 */
using Eldeza.CadPalettes;
using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.Guard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.ViewModel;

namespace Eldeza.CadSpecificationPaletteSet;

/// <summary>
/// Legacy specification variant, bound to the specification view model and titled with the
/// specification string.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentSpecificationManagerToBeDeleted : ConcurrentSpecificationManager, IConcurrentSpecificationManager
{
    /// <summary>
    /// The view model is required as the narrower IConcurrentSpecificationViewModelToBeDeleted, and
    /// the base stores it as the general specification view model it drives.
    /// </summary>
    public ConcurrentSpecificationManagerToBeDeleted(
        IConcurrentPaletteViewFactory paletteViewFactory,
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentSpecificationPaletteSetDescriptor paletteSetDescriptor,
        IConcurrentSpecificationViewModelToBeDeleted specificationViewModel,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentClientRepository clientRepository)
        : base(
            paletteViewFactory,
            contextExecutor,
            paletteSetDescriptor,
            specificationViewModel,
            eventPublisher,
            clientRepository,
            Resources.Strings.Specification)
    {
        // These checks run after the base constructor, which has already null-checked every
        // argument and the palette title.
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(specificationViewModel, nameof(specificationViewModel));
        Guard.ThrowIf.Argument.IsNull(paletteSetDescriptor, nameof(paletteSetDescriptor));
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(paletteViewFactory, nameof(paletteViewFactory));
    }

    /// <summary>
    /// The event is published under the specification view data type, so subscribers keyed on that
    /// type receive it.
    /// </summary>
    protected override void PublishViewOpened(in ViewId viewId)
        => EventPublisher.Publish(typeof(ISpecificationViewData), new OpenSpecificationDataEventArgs(viewId));

    /// <summary>
    /// On the first call, the base creates the palette on the CAD side; later calls reuse it and
    /// only switch the displayed view id.
    /// </summary>
    public void ShowSpecificationFor(ViewId specificationViewId) => ShowViewFor(specificationViewId);
    /// <summary>
    /// Deleting the palette clears its stored id, so a later ShowSpecificationFor builds a new
    /// palette view.
    /// </summary>
    public void RemoveSpecificationView(ViewId specificationViewId) => RemoveView(specificationViewId);
}
