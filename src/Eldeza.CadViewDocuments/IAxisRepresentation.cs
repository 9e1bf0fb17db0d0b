/*
 * Declares how an axis is represented: its trace segment interpolation, its bounding box, drawing
 * with or without a grip offset, and custom grip data for its grips.
 */
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

public interface IAxisRepresentation
{
  TraceSegmentInterpolation TraceSegmentInterpolation { get; }

  BoundingBox3D GetBoundBox(IAxis axis);

  void Draw(IAxis axis, IGiGeometry geometry);

  void Draw(IAxis axis, IGiGeometry geometry, InstanceGrip grip, SpaceVector offset);

  IReadOnlyList<AxisCustomGripData> GetGripPoints(IAxis axis, TransformationMatrix ownerTransformation, IReadOnlyList<InstanceGrip> grips);
}
