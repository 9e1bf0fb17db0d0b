/*
 * Reacts to two events, a view item click and an explicit open-DWG-view request, and turns each
 * event's args into an optional drawing descriptor. For every descriptor that has a value, it asks
 * the open-DWG executor to activate, open or create that drawing. Both handlers pass the work to
 * the CAD context executor's Send as one callback that walks the whole event pack in order. Each
 * handler then returns a completed task. Clicked items whose view data is not a space DWG view
 * produce no descriptor and are skipped.
 */
using Eldeza.CadPlatform;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ProjectExplorer.ViewModels.MouseClickHandling;
using Eldeza.ProjectExplorer.ViewModels.TreeItems;
using Prisarix.Collections.Enumerators;
using System;
using System.Linq;
using System.Threading.Tasks;
using Prisarix.StructLinq;
using Eldeza.Editor.Basic.Events.Views;

namespace Eldeza.CadViewDocuments
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    public sealed class ConcurrentDwgViewOpenHandler : IConcurrentEventSubscriber<IDwgViewData, ViewItemClickEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<object, OpenDwgViewEventArgs, IStraightPublishStrategy, IAnyThreadExecutorStrategy>
    {
        private readonly IConcurrentOpenDwgExecutor _openDwgExecutor;
        private readonly IConcurrentCadContextExecutor _cadContextExecutor;

        public ConcurrentDwgViewOpenHandler(IConcurrentOpenDwgExecutor openDwgExecutor, IConcurrentCadContextExecutor cadContextExecutor)
        {
            Guard.ThrowIf.Argument.IsNull(cadContextExecutor, nameof(cadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(openDwgExecutor, nameof(openDwgExecutor));

            _openDwgExecutor = openDwgExecutor;
            _cadContextExecutor = cadContextExecutor;
        }

        /// <summary>
        /// The click handler selects a descriptor built from the clicked ViewItem. The task
        /// returned is already complete and does not represent the CAD-side work.
        /// </summary>
        public Task OnRaise(EventPack<ViewItemClickEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            ActivateOrOpenOrCreateDwg(pack, args => ToDataForDwgCreation(args.ViewItem));
            return Task.CompletedTask;
        }

        /// <summary>
        /// Here the args already carry a descriptor, which is passed through unchanged.
        /// </summary>
        public Task OnRaise(EventPack<OpenDwgViewEventArgs> pack)
        {
            Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

            ActivateOrOpenOrCreateDwg(pack, args => args.ViewDwgDocumentDescriptor);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returns null for any view data that is not ISpaceDwgViewData. Otherwise it builds a
        /// descriptor from the item id, the DWG file name and the projection flag.
        /// </summary>
        private static ViewDwgDocumentDescriptor? ToDataForDwgCreation(ViewItem viewItem)
        {
            return viewItem.ViewData is ISpaceDwgViewData dwgViewData ? new ViewDwgDocumentDescriptor(viewItem.Id, dwgViewData.DwgFileName, dwgViewData.ShowProjection) : null;
        }

        private void ActivateOrOpenOrCreateDwg<TArgs>(EventPack<TArgs> eventPack, Func<TArgs, ViewDwgDocumentDescriptor?> dataForDwgCreationSelector)
            where TArgs : EventArgs
        {
            // An empty pack skips the call into the CAD context altogether.
            if (eventPack.Count == 0)
            {
                return;
            }

            _cadContextExecutor.Send(cadEnvironment =>
            {
                // The event args are enumerated inside the CAD callback, so each selector and
                // executor call runs in that context, in the pack's order.
                var query = from m in eventPack select m.EventArgs;
                using var enumerator = query.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    TArgs args = enumerator.Current;

                    var dataForDwgCreation = dataForDwgCreationSelector(args);
                    // Items with no descriptor are skipped without stopping the remaining items.
                    if (dataForDwgCreation.HasValue)
                    {
                        _openDwgExecutor.ActivateOrOpenOrCreateDwg(cadEnvironment.DocManager, dataForDwgCreation.Value);
                    }
                }
            });
        }
    }
}
