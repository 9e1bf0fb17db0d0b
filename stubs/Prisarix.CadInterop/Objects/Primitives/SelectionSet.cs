// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a selection of objects.
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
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
            Items = (items ?? throw new ArgumentNullException(nameof(items))).ToImmutableList();
        }

        public ImmutableList<SelectionItem> Items { get; }

        /// <summary>
        /// The selection of no objects.
        /// </summary>
        public static SelectionSet Empty { get; } = new(Array.Empty<SelectionItem>());

        /// <summary>
        /// The ids of the selected objects.
        /// </summary>
        public SelectedObjectIdsCollection Ids => new(Items.Select(item => item.Id).ToArray());

        /// <summary>
        /// Collects whole objects and subentities (by their selection markers) into a selection.
        /// </summary>
        public sealed class Builder
        {
            private readonly List<ObjectId> _order = new();
            private readonly Dictionary<ObjectId, ImmutableList<FullSubentityPath>.Builder> _paths = new();

            /// <summary>
            /// Adds the whole object.
            /// </summary>
            public void Add(ObjectId id) => PathsOf(id);

            /// <summary>
            /// Adds the subentity of the object drawn with the marker.
            /// </summary>
            public void Add(ObjectId id, GsMarker gsMarker)
            {
                PathsOf(id).Add(new FullSubentityPath([id], SubentityType.SolidFaceType, gsMarker));
            }

            /// <summary>
            /// The selection with one item per object added, holding the subentities added for it.
            /// </summary>
            public SelectionSet MergeToSelectionSet()
            {
                return new SelectionSet(_order.Select(id => new SelectionItem(id, _paths[id].ToImmutable())).ToArray());
            }

            private ImmutableList<FullSubentityPath>.Builder PathsOf(ObjectId id)
            {
                if (!_paths.TryGetValue(id, out var paths))
                {
                    paths = ImmutableList.CreateBuilder<FullSubentityPath>();
                    _paths.Add(id, paths);
                    _order.Add(id);
                }

                return paths;
            }
        }
    }
}
