// Stand-in for Xbim.Geometry.Engine.Interop.XbimGeometryEngine (Xbim toolkit's native geometry
// engine, not served): placement matrices only; no solid modelling.
using Microsoft.Extensions.Logging;
using Xbim.Common.Geometry;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Geometry.Engine.Interop
{
    public sealed class XbimGeometryEngine
    {
        /// <summary>World matrix of an object placement (the chain of local placements).</summary>
        public XbimMatrix3D ToMatrix3D(IIfcObjectPlacement objectPlacement, ILogger? logger)
        {
            logger?.LogTrace("Placement #{Label} to matrix", objectPlacement.EntityLabel);
            return Placements.ToMatrix(objectPlacement);
        }
    }
}
