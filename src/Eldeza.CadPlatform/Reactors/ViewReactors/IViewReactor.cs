/*
 * Two view callbacks per document: one with ViewProps, one with the set of current view ids as
 * nuint. Unlike the other reactors, neither receives a CadEnvironment.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Reactors.ViewReactors
{
    [PublicAPI]
    public interface IViewReactor
    {
        void ViewUpdated(CadDocumentCookie documentCookie, ViewProps viewProps);

        void ViewsSetChanged(CadDocumentCookie documentCookie, IReadOnlySet<nuint> actualViewIds);
    }
}
