/*
 * Decides how a reimport treats objects whose conflict is Deleted. It walks the conflict trees
 * breadth-first, and it opens a modal window for choosing a strategy only if some node, at any
 * depth, carries that conflict. The result takes one of three forms: an empty map when no such
 * node exists, a map holding the chosen strategy, or null when the user cancels or closes the
 * window without a choice.
 */
using System.Collections.Generic;
using Eldeza.Cloning.Data;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Core.Wpf;
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;
 
namespace Eldeza.ImportToProject.Visualization
{
    /// <summary>
    /// Запросчик стратегии перезагрузки.
    /// </summary>
    [InstancePerRequest(typeof(IProjectLifetimeTag))]
    internal sealed class ReimportStrategyRequester : IReimportStrategyRequester
    {
        public ReimportStrategyRequester(IModalWindowService modalWindowService)
        {
            Guard.ThrowIf.Argument.IsNull(modalWindowService, nameof(modalWindowService));

            _modalWindowService = modalWindowService;
        }

        /// <summary>
        /// Запрашивает стратегию перезагрузки.
        /// </summary>
        public ReimportStrategyMap? TryRequestReimportStrategyMap(ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> roots)
        {
            // Rejects a list struct that was never initialized, before any traversal starts.
            Guard.ThrowIf.Argument.IsStructNotInitialized(roots.IsValid, nameof(roots));

            if (IsDeprecatedExists(roots))
            {
                // A fresh view model is made for each request, so a choice from an earlier dialog
                // cannot carry over.
                var selectionViewModel = new ReimportStrategySelectionViewModel();

                if (!TryGetStrategy(selectionViewModel, out var reimportStrategy))
                {
                    return null;
                }

                return new ReimportStrategyMap(reimportStrategy);
            }

            // No node carries the Deleted conflict, so no dialog is shown, and the empty map
            // signals that no strategy is needed.
            return ReimportStrategyMap.Empty;
        }

        /// <summary>
        /// Проверяет наличие бесхозных объектов.
        /// </summary>
        private static bool IsDeprecatedExists(
            [InstantHandle] ConstantList<ImportedObjectRelationsTreeNodeWithConflicts> importedObjectRelationsTreeNodes)
        {
            // One queue serves every root. It is always empty when the next root is enqueued,
            // because the inner loop either drains it or the method returns.
            var queue = new Queue<ImportedObjectRelationsTreeNodeWithConflicts>();

            foreach (var importedObjectRelationsTreeNode in importedObjectRelationsTreeNodes)
            {
                queue.Enqueue(importedObjectRelationsTreeNode);

                while (queue.Count > 0)
                {
                    var item = queue.Dequeue();

                    if (item.Conflict == ImportConflict.Deleted)
                    {
                        // Returns on the first node, at any depth, whose copy stands deprecated;
                        // remaining nodes are not visited.
                        return true;
                    }

                    foreach (var conflictChild in item.Children)
                    {
                        queue.Enqueue(conflictChild);
                    }
                }
            }

            return false;
        }

        private bool TryGetStrategy(ReimportStrategySelectionViewModel selectionViewModel,
            out ReimportStrategy reimportStrategy)
        {
            var selectionWindow = new ReimportStrategySelectionWindow(selectionViewModel);
            var dialogResult = _modalWindowService.ShowDialogOnOwner(selectionWindow);

            // The cancel command sets the strategy to null, so null covers both cancelling and
            // closing without a pick. A dialog result that is false or null also counts as no
            // choice, even if a strategy was picked.
            if (selectionViewModel.ReimportStrategy is null || !(dialogResult ?? false))
            {
                reimportStrategy = default;
                return false;
            }

            reimportStrategy = selectionViewModel.ReimportStrategy.Value;
            return true;
        }
        
        private readonly IModalWindowService _modalWindowService;
    }
}
