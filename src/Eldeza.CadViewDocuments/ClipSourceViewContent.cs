using Eldeza.CadViewEntities;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// A referenced (source) view's content as block geometry: resolves its block table record through
/// <see cref="T:Eldeza.CadViewDocuments.IConcurrentClipSourceBlockProvider" /> and guards against drawing the view
/// inside itself.
/// </summary>
public readonly ref partial struct ClipSourceViewContent
{
	private readonly ClipSourceBlock _sourceBlock;

	private readonly ViewId _sourceViewId;

	/// <summary>Reports whether this view's content is drawable or why it is not.</summary>
	public ClipSourceViewContentStatus Status { get; }

	/// <summary>
	/// _sourceBlock is only meaningful when Status is Available; the other statuses store the
	/// default value.
	/// </summary>
	private ClipSourceViewContent(ClipSourceViewContentStatus status, ClipSourceBlock sourceBlock, ViewId sourceViewId)
	{
		Status = status;
		_sourceBlock = sourceBlock;
		_sourceViewId = sourceViewId;
	}

	/// <summary>Resolves the source view's block table record, then enters the reentry guard for that view.</summary>
	public static ClipSourceViewContent Enter(EntityController entityController, IConcurrentClipSourceBlockProvider clipSourceBlockProvider, ViewId sourceViewId)
	{
		Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider, "clipSourceBlockProvider");
		// The block is resolved before the guard is entered, so a missing block never leaves the
		// guard held and Dispose does not need to exit it.
		if (!clipSourceBlockProvider.TryGetSourceBlock(entityController.DatabaseProvider, entityController.OpenCadObjectService, sourceViewId, out ClipSourceBlock sourceBlock))
		{
			return new ClipSourceViewContent(ClipSourceViewContentStatus.SourceBlockUnavailable, default(ClipSourceBlock), sourceViewId);
		}
		// Fails when this view is already being drawn further up the call chain, which would mean
		// drawing a view inside itself.
		if (!NestedViewDrawReentryGuard.TryEnter(sourceViewId))
		{
			return new ClipSourceViewContent(ClipSourceViewContentStatus.ReentrantDraw, default(ClipSourceBlock), sourceViewId);
		}
		return new ClipSourceViewContent(ClipSourceViewContentStatus.Available, sourceBlock, sourceViewId);
	}

	/// <summary>
	/// Draws the source block with <paramref name="forcedContentPrecision" /> applied to the nested draw.
	/// </summary>
	public bool TryDraw(IGiWorldDraw worldDraw, EntityController entityController, in TransformationMatrixStruct contentTransformation, PrecisionRange forcedContentPrecision)
	{
		Guard.ThrowIf.Argument.IsNull(worldDraw, "worldDraw");
		using DrawPrecisionOverride.Scope scope = DrawPrecisionOverride.Enter(forcedContentPrecision);
		return TryDraw(worldDraw, entityController, in contentTransformation);
	}

	/// <summary>Leaves the reentry guard for the view if it was entered.</summary>
	public void Dispose()
	{
		// Only the Available status ever entered the guard, so only that status exits it; exiting
		// otherwise would release a guard owned by an outer draw.
		if (Status == ClipSourceViewContentStatus.Available)
		{
			NestedViewDrawReentryGuard.Exit(_sourceViewId);
		}
	}
}
