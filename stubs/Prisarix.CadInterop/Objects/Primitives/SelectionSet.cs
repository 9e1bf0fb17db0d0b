// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a selection of objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The objects selected in a document, each with the subentity paths picked in it.
    /// </summary>
    public sealed class SelectionSet
    {
        public SelectionSet(IReadOnlyList<SelectionItem> items)
        {
            Items = items ?? throw new ArgumentNullException(nameof(items));
        }

        public IReadOnlyList<SelectionItem> Items { get; }

        /// <summary>
        /// The selection of no objects.
        /// </summary>
        public static SelectionSet Empty { get; } = new(Array.Empty<SelectionItem>());

        /// <summary>
        /// The ids of the selected objects.
        /// </summary>
        public SelectedObjectIdsCollection Ids => new(Items.Select(item => item.Id).ToArray());
    }
}
