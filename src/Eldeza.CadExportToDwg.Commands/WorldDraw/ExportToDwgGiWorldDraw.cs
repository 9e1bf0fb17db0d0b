/*
 * Serves as the world-draw target when a view's entities draw themselves for DWG export, and it
 * sends each kind of drawing call to its own destination. Geometry and trait requests go to the
 * export geometry object. Multiline text is moved by the current model-to-world transform and
 * submitted on its own. Block table records are cloned and then referenced by their clone.
 * Parametric parts are turned into meshes and emitted as shells. A clone that fails on a proxy
 * entity is noted in the report collector, while other clone failures only return false.
 */
using IGiWorldDraw = Eldeza.CadViewEntities.IGiWorldDraw;
using IGiWorldGeometry = Eldeza.CadViewEntities.IGiWorldGeometry;
using IGiGeometry = Eldeza.CadViewEntities.IGiGeometry;
using IGiSubEntityTraits = Eldeza.CadViewEntities.IGiSubEntityTraits;
using GiSubEntityTraitsCookie = Eldeza.CadViewEntities.GiSubEntityTraitsCookie;
using MTextData = Eldeza.CadViewEntities.MTextData;
using GraphicController = Eldeza.CadViewEntities.GraphicController;
using Eldeza.CadExportToDwg.Commands.ExportInfrastructure;
using Eldeza.CadExportToDwg.Commands.MText;
using Eldeza.CadExportToDwg.Commands.ViewExporter;
using Eldeza.Mesh;
using Eldeza.CadViewEntities;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;
using System.Collections.Generic;

namespace Eldeza.CadExportToDwg.Commands.WorldDraw;
internal sealed class ExportToDwgGiWorldDraw : IGiWorldDraw {
    private readonly CadObjectCloningController _recordsCloningController;
    private readonly IExportToDwgGiWorldGeometry _geometry;
    private readonly IExportToDwgReportCollector _reportCollector;
    private readonly ParametricMeshProvider _parametricMeshProvider;

    public ExportToDwgGiWorldDraw(
        CadObjectCloningController recordsCloningController,
        IExportToDwgGiWorldGeometry geometry,
        IExportToDwgReportCollector reportCollector,
        ParametricMeshProvider parametricMeshProvider) {
        Guard.ThrowIf.Argument.IsNull(reportCollector);
        Guard.ThrowIf.Argument.IsNull(geometry);
        Guard.ThrowIf.Argument.IsNull(recordsCloningController);
        Guard.ThrowIf.Argument.IsNull(parametricMeshProvider);

        _recordsCloningController = recordsCloningController;
        _geometry = geometry;
        _reportCollector = reportCollector;
        _parametricMeshProvider = parametricMeshProvider;
    }

    public IGiWorldGeometry Geometry() => _geometry;

    /// <summary>
    /// Traits come from the export geometry itself, the same object that DrawMText copies its
    /// traits from.
    /// </summary>
    public IGiSubEntityTraits SubEntityTraits() => _geometry.GiSubEntityTraitsForExport;

    public void DrawMText(IMText textCookie) {
        Guard.ThrowIf.Argument.IsNull(textCookie);

        // The cast assumes every IMText passed here is a PersistentMText; any other implementation
        // throws InvalidCastException.
        var text = (PersistentMText)textCookie;
        var transformation = _geometry.GetModelToWorldTransform();

        // The text is moved by the geometry's current model-to-world transform first, so it lands
        // where the surrounding geometry does. It then takes the export traits before it is
        // submitted.
        text.TransformBy(transformation);
        text.SetTraits(_geometry.GiSubEntityTraitsForExport);
        text.SubmitDrawing();
    }

    public bool TryDrawBlockTableRecord(OpenCadObjectService openCadObjectService, ObjectId blockTableRecordId) {
        // A null block table record id is a caller error and throws instead of returning false.
        Guard.ThrowIf.Precondition.Failed(!blockTableRecordId.IsNull, "blockTableRecordId is null");

        if (!_recordsCloningController.TryCloneBlockTableRecordWithSameName(blockTableRecordId, openCadObjectService,
                out var clonedBlockTableRecordId, out var isProxyEntity)) {
            // A proxy entity is the one failure cause that gets reported; any other failure
            // returns false without a report.
            if (isProxyEntity) {
                _reportCollector.ProxyEntityWasMet();
            }
            return false;

        }

        // The geometry references the cloned record, not the source id that was passed in.
        _geometry.AddBlockReference(clonedBlockTableRecordId);
        return true;
    }

    public void DrawParametricGraphic(EntityController entityController, System.Guid partId) {
        // A part with no meshes is skipped without any report.
        if (!_parametricMeshProvider.TryGetMeshes(entityController, partId, out ConstantList<Eldeza.Mesh.Mesh> meshes)) {
            return;
        }

        // Each mesh is split into its vertices and faces and emitted as a separate shell, so one
        // part can produce several shells.
        foreach (var (vertices, faces) in meshes) {
            IReadOnlyList<Position3D> vertexList = vertices;
            IReadOnlyList<int> faceList = faces;
            _geometry.Shell(vertexList, faceList);
        }
    }
}
