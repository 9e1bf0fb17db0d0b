// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's view reactor contract.
using System.Collections.Generic;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.ViewReactor
{
    /// <summary>
    /// Told when a document's view changes and when its set of views changes.
    /// </summary>
    public interface IViewReactor
    {
        void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps);

        void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<nuint> actualViewIds);
    }
}
