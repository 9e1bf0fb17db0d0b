// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the ids of selected objects.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The ids of the selected top-level objects, in selection order.
    /// </summary>
    public sealed class SelectedObjectIdsCollection : IReadOnlyList<ObjectId>
    {
        private readonly ObjectId[] _ids;

        public SelectedObjectIdsCollection(ObjectId[] ids)
        {
            _ids = ids ?? throw new ArgumentNullException(nameof(ids));
        }

        public int Count => _ids.Length;

        public ObjectId this[int index] => _ids[index];

        public IEnumerator<ObjectId> GetEnumerator() => ((IEnumerable<ObjectId>)_ids).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
