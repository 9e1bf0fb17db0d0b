// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a planar sketch of a restored part, by id.
using System;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// The id the host reads a part's planar sketch by.
    /// </summary>
    public readonly record struct PlanarSketchReference(Guid ObjectId);
}
