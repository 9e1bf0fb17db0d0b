// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a document's selection manager.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// A document's current (pick-first) selection, and the selection prompts, answered from a
    /// queue filled by <see cref="Answer"/>; a prompt with no answer queued is cancelled.
    /// </summary>
    public sealed class SelectionSetManagerCookie
    {
        private readonly ConcurrentQueue<SelectionSet> _answers = new();
        private readonly ConcurrentQueue<string> _prompts = new();
        private SelectionSet _current = new(Array.Empty<SelectionItem>());

        /// <summary>
        /// The prompts shown, in order.
        /// </summary>
        public IReadOnlyList<string> Prompts => _prompts.ToList();

        /// <summary>
        /// Queues what the user selects at the next prompt.
        /// </summary>
        public void Answer(SelectionSet selection)
        {
            _answers.Enqueue(selection ?? throw new ArgumentNullException(nameof(selection)));
        }

        public void SetSelectionSet(SelectionSet selectionSet)
        {
            _current = selectionSet ?? throw new ArgumentNullException(nameof(selectionSet));
        }

        public void GetSelectionSet(out SelectionSet selectionSet) => selectionSet = _current;

        public bool SelectOneAnyLevelEntity(string prompt, out SelectionItem selectionItem)
        {
            var selected = TryTake(prompt, out var selection) && selection.Items.Count > 0;
            selectionItem = selected ? selection!.Items[0] : null!;
            return selected;
        }

        public bool SelectOneTopLevelEntity(string prompt, out ObjectId objectId)
        {
            var selected = SelectOneAnyLevelEntity(prompt, out var selectionItem);
            objectId = selected ? selectionItem.Id : default;
            return selected;
        }

        public bool SelectManyAnyLevelEntities(string prompt, bool allowEmpty, out SelectionSet selectionSet)
        {
            var selected = TryTake(prompt, out var selection) && (allowEmpty || selection.Items.Count > 0);
            selectionSet = selected ? selection! : new SelectionSet(Array.Empty<SelectionItem>());
            return selected;
        }

        public bool SelectManyTopLevelEntities(string prompt, bool allowEmpty, out SelectedObjectIdsCollection objectIds)
        {
            var selected = SelectManyAnyLevelEntities(prompt, allowEmpty, out var selectionSet);
            objectIds = selectionSet.Ids;
            return selected;
        }

        private bool TryTake(string prompt, out SelectionSet? selection)
        {
            ArgumentNullException.ThrowIfNull(prompt);
            _prompts.Enqueue(prompt);
            return _answers.TryDequeue(out selection);
        }
    }
}
