/*
 * Four extension methods that reuse the selection already held by the manager when it fits the
 * request. Otherwise they fall back to the manager's prompting select call with the given prompt.
 * Single-item variants accept exactly one pre-selected item, top-level variants demand items
 * without subentity paths, and the many-item any-level variant accepts any non-empty set. On the
 * fallback path, both the result and the out value come from that select call.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadPlatform.CadInteropServicesExtensions
{
    [PublicAPI]
    public static class SelectionSetManagerCookieExtensions
    {
        public static bool TrySelectOneAnyLevelEntityIfNotSelected(this SelectionSetManagerCookie selectionSetManager
            , string prompt, out SelectionItem selectionItem)
        {
            Guard.ThrowIf.Argument.IsNull(prompt);
            Guard.ThrowIf.Argument.IsNull(selectionSetManager);

            selectionSetManager.GetSelectionSet(out var selectionSet);
            // Accepts a single pre-selected item with zero or one subentity path. An item with one
            // path is returned without prompting, but an item with two paths, or two selected
            // items, leads to the prompt.
            if (selectionSet.Items.Count == 1 && selectionSet.Items[0].SubentityPaths.Count < 2)
            {
                selectionItem = selectionSet.Items.First();
                return true;
            }

            return selectionSetManager.SelectOneAnyLevelEntity(prompt, out selectionItem);
        }

        public static bool TrySelectOneTopLevelEntityIfNotSelected(this SelectionSetManagerCookie selectionSetManager
            , string prompt, out ObjectId objectId)
        {
            Guard.ThrowIf.Argument.IsNull(prompt);
            Guard.ThrowIf.Argument.IsNull(selectionSetManager);

            selectionSetManager.GetSelectionSet(out var selectionSet);
            // Stricter than the any-level check: the single item must have no subentity paths at
            // all, so even one path triggers the prompt.
            if (selectionSet.Items.Count == 1 && selectionSet.Items[0].SubentityPaths.IsEmpty)
            {
                objectId = selectionSet.Items.First().Id;
                return true;
            }

            return selectionSetManager.SelectOneTopLevelEntity(prompt, out objectId);
        }

        public static bool TrySelectAnyLevelEntitiesIfNotSelected(this SelectionSetManagerCookie selectionSetManager
            , string prompt, out SelectionSet selectionSet)
        {
            Guard.ThrowIf.Argument.IsNull(prompt);
            Guard.ThrowIf.Argument.IsNull(selectionSetManager);

            selectionSetManager.GetSelectionSet(out var preliminarySelectionSet);
            if (preliminarySelectionSet.Items.Count > 0)
            {
                selectionSet = preliminarySelectionSet;
                return true;
            }

            return selectionSetManager.SelectManyAnyLevelEntities(prompt, false, out selectionSet);
        }

        public static bool TrySelectTopLevelEntitiesIfNotSelected(this SelectionSetManagerCookie selectionSetManager
            , string prompt, out SelectedObjectIdsCollection objectIds)
        {
            Guard.ThrowIf.Argument.IsNull(prompt);
            Guard.ThrowIf.Argument.IsNull(selectionSetManager);

            selectionSetManager.GetSelectionSet(out var selectionSet);
            // The non-empty test must come first, because All on an empty set is true. Among many
            // items, a single one with a subentity path sends the whole request to the prompt.
            if (selectionSet.Items.Count > 0 && selectionSet.Items.All(i => i.SubentityPaths.IsEmpty))
            {
                objectIds = selectionSet.Ids;
                return true;
            }

            return selectionSetManager.SelectManyTopLevelEntities(prompt, false, out objectIds);
        }
    }
}
