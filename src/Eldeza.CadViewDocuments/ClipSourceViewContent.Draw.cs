using Eldeza.CadViewEntities;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The drawing of a referenced (source) view's content.
/// </summary>
public readonly ref partial struct ClipSourceViewContent
{
	/// <summary>
	/// Draws the source view's block under <paramref name="contentTransformation" />; <see langword="false" /> when the
	/// content is not available or the host could not draw the block.
	/// </summary>
	public bool TryDraw(IGiWorldDraw worldDraw, EntityController entityController, in TransformationMatrixStruct contentTransformation)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw, "worldDraw");
		if (Status != ClipSourceViewContentStatus.Available)
		{
			return false;
		}
		using (worldDraw.Geometry().UsingModelTransform(contentTransformation))
		{
			return worldDraw.TryDrawBlockTableRecord(entityController.OpenCadObjectService, _sourceBlock.BlockTableRecordId);
		}
	}
}
