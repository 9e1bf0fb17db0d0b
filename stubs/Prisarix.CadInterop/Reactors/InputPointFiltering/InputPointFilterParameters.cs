// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what the host tells an input point filter.
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// The document pointed in, the last point given, the point as the cursor gives it, how the host
    /// got it, and the viewport the filter may draw its marks in.
    /// </summary>
    public sealed record InputPointFilterParameters(CadDocumentCookie Document, CadPoint3D LastPoint, CadPoint3D RawPoint,
        PointHistory History, IGiViewportDraw GiViewportDraw);
}
