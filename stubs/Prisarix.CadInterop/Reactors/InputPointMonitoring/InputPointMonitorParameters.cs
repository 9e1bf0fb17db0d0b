// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what the host tells an input point monitor.
using System.Collections.Immutable;
using Prisarix.CadInterop.Objects.Primitives;

namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// The document pointed in, the point as the cursor gave it and the point after snapping.
    /// </summary>
    public sealed record InputPointMonitorParameters(CadDocumentCookie Document, CadPoint3D RawPoint, CadPoint3D ComputedPoint)
    {
        /// <summary>
        /// The entities under the cursor's aperture.
        /// </summary>
        public ImmutableArray<ObjectId> ApertureEntities { get; init; } = ImmutableArray<ObjectId>.Empty;
    }
}
