// Stand-in for the CAD host's interop library (Prisarix.CadInterop): what restoring a 3D part from bytes gives.
using System;
using System.Collections.Generic;

namespace Prisarix.CadInterop.ParametricModeling
{
    /// <summary>
    /// A restored part, its variables and its planar sketches.
    /// </summary>
    public struct ParametricModelingImportResult
    {
        public Guid PartId { get; set; }

        /// <summary>The part's name.</summary>
        public string PartName { get; set; }

        public IReadOnlyList<Variable> Variables { get; set; }

        public IReadOnlyList<PlanarSketchReference> PlanarSketches { get; set; }
    }
}
