/*
 * Keeps a single palette for specifications inside a cached palette set, created on the first show
 * and reused afterwards. All palette work runs in actions sent through the CAD context executor.
 * ShowViewFor creates the palette when no id is held, then shows and activates it, points the view
 * model at the requested view and calls the derived class's PublishViewOpened. RemoveView, and
 * OnRaise on data-cache changes, delete the palette and hide the set, clearing _paletteId so the
 * next show rebuilds it. Disposal disposes the view and deletes the palette through
 * SendIgnoringStop.
 */
using Eldeza.CadPalettes;
using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Palettes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Guard;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Specification.Visualization.View;
using Eldeza.Specification.Visualization.ViewModel;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.Scaffolding;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Eldeza.CadSpecificationPaletteSet;

internal abstract class ConcurrentSpecificationManager
    : BaseDisposable, IConcurrentEventSubscriber<IDataCacheEntry<IProjectData>?, TopLevelDataCacheChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentPaletteViewFactory _paletteViewFactory;
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentClientRepository _clientRepository;
    private readonly IConcurrentSpecificationPaletteSetDescriptor _paletteSetDescriptor;
    private readonly IConcurrentSpecificationViewModel _specificationViewModel;
    protected readonly IConcurrentEventPublisher EventPublisher;
    private readonly string _paletteName;

    /// <summary>
    /// _paletteId and _paletteView are assigned only inside actions sent through the context
    /// executor. A null _paletteId means no palette currently exists, and that is what makes
    /// ShowViewFor create one.
    /// </summary>
    private IPaletteView? _paletteView;
    private PaletteId? _paletteId;

    protected ConcurrentSpecificationManager(
        IConcurrentPaletteViewFactory paletteViewFactory,
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentSpecificationPaletteSetDescriptor paletteSetDescriptor,
        IConcurrentSpecificationViewModel specificationViewModel,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentClientRepository clientRepository,
        string paletteName)
    {
        Guard.ThrowIf.Argument.IsNull(paletteName, nameof(paletteName));
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(specificationViewModel, nameof(specificationViewModel));
        Guard.ThrowIf.Argument.IsNull(paletteViewFactory, nameof(paletteViewFactory));
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(paletteSetDescriptor, nameof(paletteSetDescriptor));

        _paletteViewFactory = paletteViewFactory;
        _contextExecutor = contextExecutor;
        _paletteSetDescriptor = paletteSetDescriptor;
        _specificationViewModel = specificationViewModel;
        EventPublisher = eventPublisher;
        _clientRepository = clientRepository;
        _paletteName = paletteName;
    }

    protected void ShowViewFor(ViewId specificationViewId)
    {
        _contextExecutor.Send(
            new CadEnvironmentAction(
                env =>
                {
                    PaletteSet paletteSet = env.PaletteSetCachedFactory.Provide(_paletteSetDescriptor);
                    // A palette is created only on the first show or after a removal cleared
                    // _paletteId. Later calls reuse it and just switch the view model to the new
                    // view id.
                    if (_paletteId is null)
                    {
                        IPaletteView paletteView = _paletteViewFactory.CreateProjectRelatedPalette<SpecificationControl>(_specificationViewModel);
                        _paletteId = paletteSet.CreatePalette(_paletteName, paletteView).PaletteId;
                        _paletteView = paletteView;
                    }

                    paletteSet.Show();
                    paletteSet.SetActivePalette(_paletteId);
                    // The view model's SpecificationViewId is set after the palette is activated.
                    // RemoveView and OnRaise read this value to decide whether the shown palette
                    // must go.
                    _specificationViewModel.SpecificationViewId = specificationViewId;

                    // PublishViewOpened comes from the derived class and runs inside the same
                    // environment action, after the palette is shown.
                    PublishViewOpened(in specificationViewId);
                }));
    }

    protected void RemoveView(ViewId specificationViewId)
    {
        _contextExecutor.Send(
            new CadEnvironmentAction(
                env =>
                {
                    // A removal for any view other than the one currently shown is ignored, so
                    // removing an unrelated specification leaves the palette in place.
                    if (!specificationViewId.Equals(_specificationViewModel.SpecificationViewId))
                    {
                        return;
                    }

                    if (_paletteId is null)
                    {
                        return;
                    }

                    PaletteSet paletteSet = env.PaletteSetCachedFactory.Provide(_paletteSetDescriptor);
                    // Deleting the palette and resetting _paletteId lets the next ShowViewFor
                    // build a fresh palette with a new view.
                    paletteSet.DeletePalette(_paletteId);
                    _paletteId = null;
                    _paletteView?.Dispose();

                    paletteSet.Hide();
                }));
    }

    protected abstract void PublishViewOpened(in ViewId viewId);

    public Task OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        _contextExecutor.Send(
            new CadEnvironmentAction(
                env =>
                {
                    // Nothing happens unless some view has been shown and its palette still
                    // exists.
                    if (!_specificationViewModel.SpecificationViewId.HasValue)
                    {
                        return;
                    }

                    if (_paletteId is null)
                    {
                        return;
                    }

                    // isProjectPresented is true when no product in the repository shares the
                    // shown view's model id. For example, with products on models A and B and a
                    // shown view on model C, All returns true and the palette is removed. All also
                    // returns true when the product list is empty.
                    bool isProjectPresented
                        = Enumerable.All(_clientRepository.GetProductsData().Products,
                                         product => !_specificationViewModel.SpecificationViewId.Value.DataObjectId.ModelId.Equals(product.Id.DataObjectId.ModelId));

                    if (isProjectPresented)
                    {
                        PaletteSet paletteSet = env.PaletteSetCachedFactory.Provide(_paletteSetDescriptor);
                        paletteSet.DeletePalette(_paletteId);
                        _paletteId = null;
                        _paletteView?.Dispose();

                        paletteSet.Hide();
                    }
                }));

        return Task.CompletedTask;
    }

    protected override void FreeManagedResources()
    {
        // The view is disposed first, then the palette deletion is sent with SendIgnoringStop
        // rather than Send. If no palette id is held, the action returns without touching the
        // palette set.
        _paletteView?.Dispose();

        _contextExecutor.SendIgnoringStop(
            new CadEnvironmentAction(
                env =>
                {
                    if (_paletteId is null)
                    {
                        return;
                    }

                    PaletteSet paletteSet = env.PaletteSetCachedFactory.Provide(_paletteSetDescriptor);
                    paletteSet.DeletePalette(_paletteId);
                    paletteSet.Hide();
                }));
    }
}
