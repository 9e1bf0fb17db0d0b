/*
 * Holds the 2D projection of one view for as long as the scope lives. The constructor builds the
 * projection immediately and stores it under the view id; disposal removes what is stored under
 * that id. Building runs in three steps. First, every representation is paired with DWG-export
 * draw settings. Next, graphic parts are collected from those pairs. Finally, projection details
 * are built from the parts.
 */
namespace Eldeza.CadExportToDwg.Commands.ViewExporter;

using System.Threading;

using Eldeza.CadViewDocuments.Projection;
using Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;

internal sealed class RepresentationExportScope2D : Disposable
{
	private readonly IConcurrentExportProjectionStorage _storage;
	private readonly ViewId                             _viewId;

	public RepresentationExportScope2D(ViewId viewId,
	                                    ConstantList<IViewRepresentation> viewRepresentations,
	                                    IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector
		,
	                                    IConcurrentProjectionBuilder projectionBuilder
		,
	                                    IConcurrentExportProjectionStorage exportProjectionStorage
	                                   )
	{
		// viewRepresentations must be an initialized list, so a default ConstantList fails the
		// IsValid check. The view id itself is not checked.
		Guard.ThrowIf.Argument.IsStructNotInitialized(viewRepresentations.IsValid, nameof(viewRepresentations));
		Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector, nameof(projectionGraphicPartsCollector));
		Guard.ThrowIf.Argument.IsNull(exportProjectionStorage, nameof(exportProjectionStorage));
		Guard.ThrowIf.Argument.IsNull(projectionBuilder, nameof(projectionBuilder));

		_storage = exportProjectionStorage;
		_viewId  = viewId;

		// All the work happens in the constructor, so the stored projection exists as soon as the
		// scope does. If collecting or building throws, nothing is stored and no scope is
		// returned.
		BuildAndSetProjection(viewRepresentations, projectionGraphicPartsCollector, projectionBuilder);
	}

	private void BuildAndSetProjection(ConstantList<IViewRepresentation>                viewRepresentations,
	                                    IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector,
	                                    IConcurrentProjectionBuilder               projectionBuilder)
	{
		// The sequence is lazy: no pair is created until the collector enumerates it.
		var representationsWithDrawSettings = EnumerateRepresentationsWithSettings(viewRepresentations);

		// Passing CancellationToken.None means neither collecting nor building can be cancelled
		// once started.
		var graphicParts      = projectionGraphicPartsCollector.CollectForViewRepresentations(representationsWithDrawSettings, CancellationToken.None);
		var projectionDetails = projectionBuilder.Build(graphicParts, CancellationToken.None);
		_storage.UpdateProjection(_viewId, projectionDetails);
	}

	/// <summary>
	/// Disposing removes the projections stored under _viewId, undoing the UpdateProjection done
	/// during construction.
	/// </summary>
	protected override void FreeManagedResources() => _storage.RemoveProjections(_viewId);

	private static IEnumerable<ViewRepresentationWithDrawSettings>
		EnumerateRepresentationsWithSettings(ConstantList<IViewRepresentation>
			viewRepresentations)
	{
		foreach (var viewRepresentation in viewRepresentations)
		{
			yield return new ViewRepresentationWithDrawSettings(viewRepresentation, EntityDrawContext.DwgExport());
		}
	}
}
