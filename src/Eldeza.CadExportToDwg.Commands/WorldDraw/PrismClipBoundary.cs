/*
 * Holds a clip volume: a 2D contour extruded between MinZ and MaxZ, placed by a model-to-world
 * transform. Only the contour is validated; the order of MinZ and MaxZ is not checked.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
namespace Eldeza.CadExportToDwg.Commands.WorldDraw;

internal sealed class PrismClipBoundary
{
	public PrismClipBoundary(
		in TransformationMatrixStruct modelToWorldTransform,
		ConstantList<Position2D> contour,
		Meter minZ,
		Meter maxZ)
	{
		// A default ConstantList is rejected through IsValid, because the struct cannot be null.
		Guard.ThrowIf.Argument.IsStructNotInitialized(contour.IsValid, nameof(contour));

		ModelToWorldTransform = modelToWorldTransform;
		Contour = contour;
		MinZ = minZ;
		MaxZ = maxZ;
	}

	public TransformationMatrixStruct ModelToWorldTransform { get; }
	public ConstantList<Position2D> Contour { get; }
	public Meter MinZ { get; }
	public Meter MaxZ { get; }
}
