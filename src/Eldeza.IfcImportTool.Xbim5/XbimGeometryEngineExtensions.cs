/*
 * Gives callers a one-argument way to get a placement's transform from the geometry engine,
 * passing null as the engine's second argument.
 */
using JetBrains.Annotations;
using Xbim.Common.Geometry;
using Xbim.Geometry.Engine.Interop;
using Xbim.Ifc4.Interfaces;

namespace Eldeza.IfcImportTool.Xbim5;

internal static class XbimGeometryEngineExtensions
{
    internal static XbimMatrix3D ToMatrix3D([NotNull] this XbimGeometryEngine engine, IIfcObjectPlacement objectPlacement)
    {
        // Only the engine is checked; objectPlacement is handed to the engine unchecked.
        Guard.ThrowIf.Argument.IsNull(engine);

        return engine.ToMatrix3D(objectPlacement, null) ;
    }
}
