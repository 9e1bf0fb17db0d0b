// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's per-document input point filter.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// Holds the one input point filter set on each open document.
    /// </summary>
    public sealed class InputPointFilterRegister
    {
        private readonly object _syncRoot = new();
        private readonly Dictionary<CadDocumentCookie, IInputPointFilter> _filters = new();

        /// <summary>Sets the document's filter, in place of the one set before.</summary>
        public void SetInputPointFilter(CadDocumentCookie document, IInputPointFilter filter)
        {
            lock (_syncRoot)
                _filters[document] = filter;
        }

        /// <summary>Removes the document's filter.</summary>
        public void RemoveInputPointFilter(CadDocumentCookie document)
        {
            lock (_syncRoot)
                _filters.Remove(document);
        }

        /// <summary>The document's filter, or null when none is set.</summary>
        public IInputPointFilter? FilterOf(CadDocumentCookie document)
        {
            lock (_syncRoot)
                return _filters.GetValueOrDefault(document);
        }
    }
}
