// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what the host tells an input point filter.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// The document pointed in, the last point given and the point as the cursor gives it.
    /// </summary>
    public sealed record InputPointFilterParameters(CadDocumentCookie Document, CadPoint3D LastPoint, CadPoint3D RawPoint);
}
