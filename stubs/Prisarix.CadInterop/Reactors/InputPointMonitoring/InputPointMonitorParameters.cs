// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what the host tells an input point monitor.
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// The document pointed in, the point as the cursor gave it and the point after snapping.
    /// </summary>
    public sealed record InputPointMonitorParameters(CadDocumentCookie Document, CadPoint3D RawPoint, CadPoint3D ComputedPoint);
}
