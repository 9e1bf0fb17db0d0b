// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a document's selection.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// The objects selected in a document.
    /// </summary>
    public sealed class SelectionSet
    {
        public SelectionSet(IReadOnlyList<ObjectId> objectIds)
        {
            ObjectIds = objectIds ?? throw new ArgumentNullException(nameof(objectIds));
        }

        public IReadOnlyList<ObjectId> ObjectIds { get; }
    }
}
