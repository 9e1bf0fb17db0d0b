using System.Threading.Tasks;
using Eldeza.CadPalettes.Implementation;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Palettes;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Project;
using Eldeza.ProjectExplorer.ViewModels;
using Eldeza.ProjectExplorer.Views;
using Prisarix.CadInterop.CadPalettes;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Scaffolding;

namespace Eldeza.ProjectExplorer;

/// <summary>
/// Places the project explorer's control, on the application's explorer view model, in the explorer's palette set when
/// the project opens, and deletes that palette when the project closes. One instance per project scope.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentProjectExplorerPaletteManager : BaseDisposable,
    IConcurrentEventSubscriber<IConcurrentProjectManager, ProjectLifetimeChangedEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentPaletteViewFactory _paletteViewFactory;
    private readonly IConcurrentCadContextExecutor _contextExecutor;
    private readonly IConcurrentProjectExplorerPaletteSetDescriptor _paletteSetDescriptor;
    private readonly IConcurrentProjectExplorerViewModelProvider _projectExplorerViewModelProvider;

    /// <summary>
    /// Both fields are touched only inside actions sent through the CAD context executor.
    /// </summary>
    private IPaletteView? _paletteView;
    private PaletteId? _paletteId;

    public ConcurrentProjectExplorerPaletteManager(
        IConcurrentPaletteViewFactory paletteViewFactory,
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentProjectExplorerPaletteSetDescriptor paletteSetDescriptor,
        IConcurrentProjectExplorerViewModelProvider projectExplorerViewModelProvider)
    {
        Guard.ThrowIf.Argument.IsNull(paletteViewFactory, nameof(paletteViewFactory));
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(paletteSetDescriptor, nameof(paletteSetDescriptor));
        Guard.ThrowIf.Argument.IsNull(projectExplorerViewModelProvider, nameof(projectExplorerViewModelProvider));

        _paletteViewFactory = paletteViewFactory;
        _contextExecutor = contextExecutor;
        _paletteSetDescriptor = paletteSetDescriptor;
        _projectExplorerViewModelProvider = projectExplorerViewModelProvider;
    }

    /// <summary>
    /// A message with a project location tells that the project is open: the palette is made once and the set shown
    /// on it; a message without one (a closed project) leaves the palette as it is.
    /// </summary>
    public Task OnRaise(EventPack<ProjectLifetimeChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        foreach (EventMessage<ProjectLifetimeChangedEventArgs> message in pack.ToReadOnly())
        {
            if (message.EventArgs.ProjectLocation is not null)
            {
                ShowPalette();
                break;
            }
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The view is disposed before the palette is deleted; SendIgnoringStop lets the delete still run while the
    /// executor is stopping.
    /// </summary>
    protected override void FreeManagedResources()
    {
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

    private void ShowPalette()
    {
        _contextExecutor.Send(
            new CadEnvironmentAction(
                env =>
                {
                    PaletteSet paletteSet = env.PaletteSetCachedFactory.Provide(_paletteSetDescriptor);
                    if (_paletteId is null)
                    {
                        IPaletteView paletteView = _paletteViewFactory.CreateProjectRelatedPalette<ProjectExplorerControl>(_projectExplorerViewModelProvider);
                        _paletteId = paletteSet.CreatePalette(Resources.Strings.ProjectExplorer, paletteView).PaletteId;
                        _paletteView = paletteView;
                    }

                    paletteSet.Show();
                    paletteSet.SetActivePalette(_paletteId);
                }));
    }
}
