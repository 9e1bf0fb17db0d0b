/*
 * Draws an axis-aligned box as a wireframe of its twelve edges. The box is given by two corner
 * points, and every coordinate is multiplied by a scale factor. All edges are emitted as polylines
 * with the Z axis as normal. One long polyline covers nine edges, and three two-point polylines
 * add the remaining vertical edges.
 */
namespace Eldeza.CadViewEntities;

using System;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

/// <summary>    
/// Provides functionality for working with an CAD object world graphic.
/// </summary>
public static class GiWorldDrawExtensions
{
   /// <summary>
   /// Example: minPoint (0,0,0), maxPoint (1,2,3), scale 2 draws the box from (0,0,0) to (2,4,6).
   /// The corners are not reordered, so a min corner above the max corner draws the same edges with
   /// mirrored ordering.
   /// </summary>
   public static void WireframeBox(this Prisarix.CadInterop.Objects.Primitives.IGiWorldGeometry geometry, CadPoint3D minPoint, CadPoint3D maxPoint, double scale)
   {
      Guard.ThrowIf.Argument.IsNull(geometry, nameof(geometry));

      // Polyline is called through the IGiGeometry view of the same geometry object.
      Prisarix.CadInterop.Objects.Primitives.IGiGeometry geometryWithInternationalSystem = geometry;

      // Walks the bottom rectangle at min Z and closes it back at the min corner (4 edges). It
      // then rises along the (minX,minY) vertical edge (1 edge) and traces the top rectangle at
      // max Z back to (minX,minY,maxZ) (4 edges).
      Span< CadPoint3D> pointsOnVerticalEdge= stackalloc CadPoint3D[10]
      {            
        Scale(minPoint, scale),
       new CadPoint3D(maxPoint.X * scale, minPoint.Y * scale, minPoint.Z * scale),
       new CadPoint3D(maxPoint.X * scale, maxPoint.Y * scale, minPoint.Z * scale),
       new CadPoint3D(minPoint.X * scale, maxPoint.Y * scale, minPoint.Z * scale),
       Scale(minPoint, scale),
       new CadPoint3D(minPoint.X * scale, minPoint.Y * scale, maxPoint.Z * scale), 

       new CadPoint3D(maxPoint.X * scale, minPoint.Y * scale, maxPoint.Z * scale), 
       new CadPoint3D(maxPoint.X * scale, maxPoint.Y * scale, maxPoint.Z * scale),

       new CadPoint3D(minPoint.X * scale, maxPoint.Y * scale, maxPoint.Z * scale),
       new CadPoint3D(minPoint.X * scale, minPoint.Y * scale, maxPoint.Z * scale)
     };

      geometryWithInternationalSystem.Polyline(pointsOnVerticalEdge, CadVector3D.ZAxis);

      // The two-point span is reused for the three vertical edges the long polyline skipped: at
      // (maxX,minY), (maxX,maxY) and (minX,maxY).
      Span< CadPoint3D> pointsBetweenOppositeVerticalFaces = stackalloc CadPoint3D[2] { new CadPoint3D(maxPoint.X * scale, minPoint.Y * scale, minPoint.Z * scale), new CadPoint3D(maxPoint.X * scale, minPoint.Y * scale, maxPoint.Z * scale) };
      geometryWithInternationalSystem.Polyline(pointsBetweenOppositeVerticalFaces, CadVector3D.ZAxis);
      // Overwriting the span after the previous Polyline call draws the next edge with the same
      // buffer.
      pointsBetweenOppositeVerticalFaces[0]= new CadPoint3D(maxPoint.X * scale, maxPoint.Y * scale, minPoint.Z * scale); 
      pointsBetweenOppositeVerticalFaces[1]=new CadPoint3D(maxPoint.X * scale, maxPoint.Y * scale, maxPoint.Z * scale);
      geometryWithInternationalSystem.Polyline(pointsBetweenOppositeVerticalFaces, CadVector3D.ZAxis);
      pointsBetweenOppositeVerticalFaces[0]= new CadPoint3D(minPoint.X * scale, maxPoint.Y * scale, minPoint.Z * scale); 
      pointsBetweenOppositeVerticalFaces[1]= new CadPoint3D(minPoint.X * scale, maxPoint.Y * scale, maxPoint.Z * scale);
      geometryWithInternationalSystem.Polyline(pointsBetweenOppositeVerticalFaces, CadVector3D.ZAxis);
   }
   
   /// <summary>
   /// Scales all three coordinates uniformly. The other corners are built inline because they mix
   /// coordinates of both input points.
   /// </summary>
   private static CadPoint3D Scale(CadPoint3D point, double scale)
      => new(point.X * scale, point.Y * scale, point.Z * scale);
}
