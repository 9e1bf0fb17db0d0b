/*
 * Shows and removes table views in a palette by giving the base specification manager the table
 * view view model, the shared palette set descriptor and the localized table view name as the
 * palette name. The base manager does the showing and removing. One instance lives per project
 * lifetime scope. When a view opens, the event carries the table view id and is published under
 * the table view data type as its key.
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
/// Table view variant of the manager. It shares the specification palette set descriptor, so both
/// views live in one palette set under different palette names.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentTableViewManagerInDeveloping : ConcurrentSpecificationManager, IConcurrentTableViewManager
{
    public ConcurrentTableViewManagerInDeveloping(
        IConcurrentPaletteViewFactory paletteViewFactory,
        IConcurrentCadContextExecutor contextExecutor,
        IConcurrentSpecificationPaletteSetDescriptor paletteSetDescriptor,
        IConcurrentTableViewViewModelInDeveloping tableViewViewModel,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentClientRepository clientRepository)
        : base(
            paletteViewFactory,
            contextExecutor,
            paletteSetDescriptor,
            tableViewViewModel,
            eventPublisher,
            clientRepository,
            Resources.Strings.TableView)
    {
        // The body runs after the base constructor has already received these arguments, and it
        // throws for any null dependency.
        Guard.ThrowIf.Argument.IsNull(clientRepository, nameof(clientRepository));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(tableViewViewModel, nameof(tableViewViewModel));
        Guard.ThrowIf.Argument.IsNull(paletteSetDescriptor, nameof(paletteSetDescriptor));
        Guard.ThrowIf.Argument.IsNull(contextExecutor, nameof(contextExecutor));
        Guard.ThrowIf.Argument.IsNull(paletteViewFactory, nameof(paletteViewFactory));
    }

    /// <summary>
    /// Keyed on the table view data type, so specification subscribers do not receive this event.
    /// </summary>
    protected override void PublishViewOpened(in ViewId viewId)
        => EventPublisher.Publish(typeof(ITableViewData), new OpenTableViewEventArgs(viewId));

    /// <summary>
    /// Both methods pass the id unchanged to the base manager's ShowViewFor and RemoveView.
    /// </summary>
    public void ShowTableViewFor(ViewId tableViewId) => ShowViewFor(tableViewId);
    public void RemoveTableView(ViewId tableViewId) => RemoveView(tableViewId);
}
