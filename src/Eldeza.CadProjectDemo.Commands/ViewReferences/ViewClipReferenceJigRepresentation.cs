/*
 * Draws the temporary preview shown while a view clip reference is being placed. It first draws
 * the source view content at the insert position, then a rubber-band contour through the points
 * gathered so far. Nothing in this class adds to the public Points list, so whoever fills it
 * between redraws controls the contour, and each SubWorldDraw reads the list again. When the
 * source content cannot be drawn, a text label at the insert position is drawn in its place.
 */
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.MeshDecimation;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.BasicData.Resources;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DefaultFamilyParameters;
using Eldeza.Utils;

using Prisarix.CadInterop.Objects.Primitives;
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands.ViewReferences;

internal sealed class ViewClipReferenceJigRepresentation: ITemporaryViewRepresentation
{
    private static readonly PrecisionRange MostDetailedPrecision = PrecisionRange.MinRange;
    private static readonly Color ContourColor = new Color(0, 0, 7, ColorMode.ByAci);

    private readonly IConcurrentClipSourceBlockProvider _clipSourceBlockProvider;
    private readonly ViewId _sourceViewId;
    private readonly Position3D _insertPosition;

    public ViewClipReferenceJigRepresentation(IDataCacheEntry<ISpaceDwgViewData> dwgViewDataEntry, IConcurrentClipSourceBlockProvider clipSourceBlockProvider, ViewId sourceViewId, Position3D insertPosition)
    {
        Guard.ThrowIf.Argument.IsNull(dwgViewDataEntry, nameof(dwgViewDataEntry));
        Guard.ThrowIf.Argument.IsNull(clipSourceBlockProvider, nameof(clipSourceBlockProvider));

        DwgViewDataEntry = dwgViewDataEntry;
        _clipSourceBlockProvider = clipSourceBlockProvider;
        _sourceViewId = sourceViewId;
        _insertPosition = insertPosition;
    }

    public List<Position3D> Points { get; } = [];

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController)
    {
        Guard.ThrowIf.Argument.IsNull(worldDraw, nameof(worldDraw));

        DrawSourceContent(worldDraw, entityController);
        DrawRubberContour(worldDraw);
    }

    private void DrawSourceContent(IGiWorldDraw worldDraw, EntityController entityController)
    {
        // The content is disposed when this method returns, after whichever branch below has
        // drawn.
        using var content = ClipSourceViewContent.Enter(entityController, _clipSourceBlockProvider, _sourceViewId);

        switch (content.Status)
        {
            case ClipSourceViewContentStatus.Available:
                // A failed draw falls back to the invalid-reference label, even when the source
                // block is available.
                if (!TryDrawAvailableSourceContent(worldDraw, entityController, content))
                    DrawUnavailableSourceLabel(worldDraw.Geometry(), Strings.InvalidViewClipReferenceLabel);
                break;
            case ClipSourceViewContentStatus.SourceBlockUnavailable:
                DrawUnavailableSourceLabel(worldDraw.Geometry(), Strings.InvalidViewClipReferenceLabel);
                break;
            // A reentrant draw gets the cyclic-reference label instead of the invalid one. Any
            // status not listed here throws.
            case ClipSourceViewContentStatus.ReentrantDraw:
                DrawUnavailableSourceLabel(worldDraw.Geometry(), Strings.CyclicViewClipReferenceLabel);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(content.Status), content.Status, null);
        }
    }

    private bool TryDrawAvailableSourceContent(IGiWorldDraw worldDraw, EntityController entityController, in ClipSourceViewContent content)
    {
        using var traits = worldDraw.SubEntityTraits().NewTraits();
        // The source content is moved to the insert position with no rotation or scaling. For
        // example, an insert position of (10, 5, 0) shifts every drawn point by that offset.
        var insertMatrix = TransformationMatrixStruct.Identity.WithTranslation(_insertPosition);
        return content.TryDraw(worldDraw, entityController, insertMatrix, MostDetailedPrecision);
    }

    private void DrawUnavailableSourceLabel(IGiWorldGeometry geometry, string text)
    {
        var height = DefaultViewParameters.LabelLevelHeight;
        // The label starts at the insert position with its normal along Z and its direction along
        // X, so it lies in the XY plane. It uses the default label height, and Distance.Zero and
        // 0.0 fill the remaining text parameters.
        geometry.Text(_insertPosition, Vector3.ZAxis, Vector3.XAxis, height, Distance.Zero, 0.0, text);
    }

    private void DrawRubberContour(IGiWorldDraw worldDraw)
    {
        // With zero points or one point there is no segment to show, so no contour is drawn.
        if (Points.Count < 2)
            return;

        using var traits = worldDraw.SubEntityTraits().NewTraits();
        traits.SetColor(ContourColor);

        var geometry = worldDraw.Geometry();
        // Two points are drawn as the plain list, which is a single segment. Three or more points
        // are passed as a CyclicCollection over the same list instead.
        if (Points.Count == 2)
        {
            geometry.Polyline(Points, Vector3.ZAxis);
            return;
        }

        geometry.Polyline(new CyclicCollection<Position3D>(Points), Vector3.ZAxis);
    }
}
