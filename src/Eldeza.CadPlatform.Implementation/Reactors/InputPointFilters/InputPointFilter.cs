/*
 * Replaces interactively picked points with projected points when the document's view has
 * projection display turned on. Selection changes drive the shared configurator: selecting a space
 * rigid view entity enables the filter, and any other selection disables it. ProcessInputPoint
 * checks that flag for every input point. For accepted mouse input it reads the active viewport's
 * view direction and asks the projected position provider for a new point. When ortho is active it
 * uses the ortho-snapped variant and draws a cross glyph. In every rejected or failed case the
 * point comes back unchanged.
 */
using Eldeza.AsyncEx;
using Eldeza.CadGeometryConverters;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.InputPointFilters;
using Eldeza.CadPlatform.Reactors.SelectionSetReactors;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Reactors.InputPointFiltering;
using Prisarix.CadInterop.Services;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.CadPlatform.Implementation.Reactors.InputPointFilters;

[CadReactor]
internal sealed class InputPointFilter :
	IInputPointFilter<IProjectLifetimeTag>,
	ISelectionSetReactor<IProjectLifetimeTag>
{
	/// <summary>
	/// Glyph width in screen pixels; GetViewPortScale turns it into world units.
	/// </summary>
	private const double OrthoGlyphSize = 15;

	public InputPointFilter(
		IConcurrentInputPointFilterConfigurator inputPointFilterConfigurator,
		IProjectedPositionProvider projectedPositionProvider,
		IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
		IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
	{
		ThrowIf.Argument.IsNull(documentContainer, nameof(documentContainer));
		ThrowIf.Argument.IsNull(dwgViewDataCache, nameof(dwgViewDataCache));
		ThrowIf.Argument.IsNull(projectedPositionProvider, nameof(projectedPositionProvider));
		ThrowIf.Argument.IsNull(inputPointFilterConfigurator, nameof(inputPointFilterConfigurator));

		_inputPointFilterConfigurator = inputPointFilterConfigurator;
		_projectedPositionProvider = projectedPositionProvider;
		_documentContainer = documentContainer;
		_dwgViewDataCache = dwgViewDataCache;
	}

	public InputPointFilterResult ProcessInputPoint(
		CadEnvironment cadEnvironment,
		InputPointFilterParameters parameters)
	{
		ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		ThrowIf.Argument.IsNull(parameters, nameof(parameters));

		var document = parameters.Document;
		var pointHistory = parameters.History;

		// Checks stop at the first failure, so the viewport is only opened once the flag,
		// projection setting and point history all allow projection.
		if (!_inputPointFilterConfigurator.Enabled()
			|| !ShowProjection(document.Database.Id)
			|| pointHistory.IsOsnappedPoint()
			|| pointHistory.IsNotMouseInput()
			|| pointHistory.InvalidLastPoint()
			|| !TryGetCameraDirection(document, cadEnvironment.OpenCadObjectService, out var cameraDirection))
		{
			return DefaultInputPointFilterResult;
		}

		var lastPoint = parameters.LastPoint.ToPoint();
		var rawPoint = parameters.RawPoint.ToPoint();

		// A failed ortho projection does not fall back to the plain projection; it reaches the
		// unchanged default result.
		if (pointHistory.IsOrthoPoint())
		{
			if (_projectedPositionProvider.TryGetOrthoSnappedProjectedPoint(
				document,
				lastPoint,
				rawPoint,
				cameraDirection,
				out var projectedPoint))
			{
				var cadProjectedPoint = projectedPoint.ToCadPoint();

				DrawOrthoGlyph(parameters.GiViewportDraw, cadProjectedPoint);

				return InputPointFilterResult(
					changedPoint: true,
					newPoint: cadProjectedPoint);
			}
		}
		else
		{
			// Aligned points are never projected and get the default result.
			if (!pointHistory.IsAlignedPoint()
				&& _projectedPositionProvider.TryGetProjectedPoint(
					document,
					lastPoint,
					rawPoint,
					cameraDirection,
					out var projectedPoint))
			{
				return InputPointFilterResult(changedPoint: true, newPoint: projectedPoint.ToCadPoint());
			}
		}

		return DefaultInputPointFilterResult;
	}

	private static bool TryGetCameraDirection(
		CadDocumentCookie document,
		OpenCadObjectService openCadObjectService,
		out Vector3 cameraDirection)
	{
		// If the active viewport record cannot be opened, the out value is default and false makes
		// the caller leave the point unchanged.
		var activeViewportId = document.Database.ActiveViewportId();
		if (!openCadObjectService.TryOpen<IDbViewportTableRecord>(
			activeViewportId,
			OpenMode.ForRead,
			out var dbAbstractViewTableRecord))
		{
			cameraDirection = default;
			return false;
		}
		// The cookie releases the opened record when the method returns, after the view direction
		// has been read.
		using var viewport = dbAbstractViewTableRecord.ToCookie();
		var viewDirection = dbAbstractViewTableRecord.ViewDirection.ToVector3();
		if (!ViewDirectionIsValid(viewDirection))
		{
			cameraDirection = default;
			return false;
		}
		cameraDirection = viewDirection;
		return true;
	}

	/// <summary>
	/// Rejects a direction with any invalid component, or one that is zero within a 1e-5 tolerance,
	/// since it cannot give a usable camera direction.
	/// </summary>
	private static bool ViewDirectionIsValid(Vector3 viewDirection) =>
		viewDirection.X.IsValidMeasure()
			&& viewDirection.Y.IsValidMeasure()
			&& viewDirection.Z.IsValidMeasure()
			&& !viewDirection.IsZero(1e-5);

	private static void DrawOrthoGlyph(
		Prisarix.CadInterop.Objects.Primitives.IGiViewportDraw viewportDraw,
		CadPoint3D position)
	{
		// Example: if a unit square covers 4 pixels in X and 2 in Y, the scale is 1/4 = 0.25 world
		// units per pixel, so the half-width is 15 * 0.25 / 2 = 1.875.
		var horizonOffset = OrthoGlyphSize * GetViewPortScale(viewportDraw.Viewport()) / 2;

		// All four corners sit at Z 0 whatever the point's Z; the two diagonals drawn below form
		// an X centred on the point in X and Y.
		var topLeft = new CadPoint3D(
			position.X - horizonOffset,
			position.Y + horizonOffset,
			0);

		var topRight = new CadPoint3D(
			position.X + horizonOffset,
			position.Y + horizonOffset,
			0);

		var rightBottom = new CadPoint3D(
			position.X + horizonOffset,
			position.Y - horizonOffset,
			0);

		var bottomLeft = new CadPoint3D(
			position.X - horizonOffset,
			position.Y - horizonOffset,
			0);

		viewportDraw.Geometry().WorldLine(topLeft, rightBottom);
		viewportDraw.Geometry().WorldLine(topRight, bottomLeft);
	}

	private static double GetViewPortScale(Prisarix.CadInterop.Objects.Primitives.IGiViewport giViewport)
	{
		var origin = CadPoint3D.Zero;
		var squareSizeInPixels = giViewport.GetNumPixelsInUnitSquare(origin, false);
		// Dividing by the larger pixel count gives world units per pixel on the denser axis, so
		// the glyph spans at most 15 pixels on either axis.
		return 1 / Math.Max(squareSizeInPixels.X, squareSizeInPixels.Y);
	}

	public void SelectionChanged(
		CadEnvironment cadEnvironment,
		SelectionSet selectionSet,
		CadDatabaseId databaseId)
	{
		ThrowIf.Argument.IsStructNotInitialized(cadEnvironment.IsInitialized, nameof(cadEnvironment));
		ThrowIf.Argument.IsNull(databaseId, nameof(databaseId));

		// Views without projection display leave the filter state untouched, whatever was
		// selected.
		if (!ShowProjection(databaseId))
		{
			return;
		}

		var openCadObjectService = cadEnvironment.OpenCadObjectService;

		bool containSpaceModel = false;
		// The scan stops at the first selected object that opens as a space rigid view entity; one
		// such object is enough to enable the filter, and an empty selection disables it.
		foreach (var selectedObjectId in selectionSet.Ids)
		{
			if (openCadObjectService.TryOpen<SpaceRigidViewEntity>(
					selectedObjectId,
					OpenMode.ForRead,
					out var spaceRigidViewEntity))
			{
				using var spaceRigidViewEntityCookie = spaceRigidViewEntity.ToCookie();
				containSpaceModel = true;
				break;
			}
		}

		if (containSpaceModel)
		{
			_inputPointFilterConfigurator.EnableFilter();
		}
		else
		{
			_inputPointFilterConfigurator.DisableFilter();
		}
	}

	/// <summary>
	/// True only when the database maps to a view id, that view has a cache entry, and the entry's
	/// projection flag is set; a miss at either lookup gives false.
	/// </summary>
	private bool ShowProjection(CadDatabaseId databaseId) =>
		_documentContainer.TryGetViewId(databaseId, out var viewId)
		&& _dwgViewDataCache.TryGetCacheEntry(viewId.AsUntyped(), out var viewDataCacheEntry)
		&& viewDataCacheEntry.GetShowProjection();

	private static InputPointFilterResult InputPointFilterResult(
		bool changedPoint,
		CadPoint3D newPoint) =>
		new(
			changedPoint: changedPoint,
			newPoint: newPoint,
			processBaseAssociatedDrag: true,
			needReset: false,
			filterName: string.Empty,
			eraseInputPointFilterGeometry: false);

	/// <summary>
	/// Built anew on each access; changedPoint is false, so the point is reported as unchanged.
	/// </summary>
	private static InputPointFilterResult DefaultInputPointFilterResult => new(
		changedPoint: false,
		newPoint: CadPoint3D.Zero,
		processBaseAssociatedDrag: true,
		needReset: false,
		filterName: string.Empty,
		eraseInputPointFilterGeometry: false);

	private readonly IConcurrentInputPointFilterConfigurator _inputPointFilterConfigurator;
	private readonly IProjectedPositionProvider _projectedPositionProvider;
	private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
	private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
}
