/*
 * Holds and draws the mesh of one schematic trace. SetNewTraceData builds a mesh identifier from
 * both trace ends and asks the linear volume mesh provider for the mesh, replacing the stored one.
 * SubWorldDraw draws the stored mesh as a grey, partly transparent shell. Until the first
 * SetNewTraceData the mesh is empty, so nothing is drawn.
 */
#nullable enable
#nullable enable
#nullable enable
#nullable enable

using Eldeza.CadViewEntities.TemporaryEntity;
using Eldeza.Mesh;
using Eldeza.ModelsRepository.BasicData.AssociativityObjects;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.AssociativityObjectTransformation;

public sealed class SchematicTraceViewRepresentation : ITemporaryViewRepresentation {
    /// <summary>
    /// Mid grey, 125 on each channel, set as an explicit colour.
    /// </summary>
    private static readonly Color TransportVolumeColor =
        new Color((byte) 125, (byte) 125, (byte) 125, ColorMode.ByColor);

    private static readonly Transparency TransportVolumeTransparency = new Transparency((byte) 70);

    private readonly ILinearVolumeMeshProvider _linearVolumeMeshProvider;

    /// <summary>
    /// Starts empty, which SubWorldDraw treats as nothing to draw.
    /// </summary>
    private Eldeza.Mesh.Mesh _mesh = Eldeza.Mesh.Mesh.Empty;

    public SchematicTraceViewRepresentation(
        ILinearVolumeMeshProvider linearVolumeMeshProvider,
        IDataCacheEntry<ISpaceDwgViewData> spaceDwgViewDataEntry) {
        Guard.ThrowIf.Argument.IsNull(linearVolumeMeshProvider);
        Guard.ThrowIf.Argument.IsNull(spaceDwgViewDataEntry);

        _linearVolumeMeshProvider = linearVolumeMeshProvider;
        DwgViewDataEntry = spaceDwgViewDataEntry;
    }

    public IDataCacheEntry<ISpaceDwgViewData> DwgViewDataEntry { get; }

    public void SetNewTraceData(TransformedTrace transformedTrace) {
        Guard.ThrowIf.Argument.IsNull(transformedTrace);

        // The identifier takes the profile, width, height and matrix of both the begin and end
        // sections, so the mesh can taper and bend between them.
        var identifier = new LinearVolumeMeshIdentifier(
            transformedTrace.BeginTrace.Profile,
            transformedTrace.EndTrace.Profile,
            transformedTrace.BeginTrace.Width,
            transformedTrace.BeginTrace.Height,
            transformedTrace.EndTrace.Width,
            transformedTrace.EndTrace.Height,
            (TransformationMatrixStruct) transformedTrace.BeginTrace.Matrix,
            (TransformationMatrixStruct) transformedTrace.EndTrace.Matrix);

        // Only the mesh is kept; the second part of the provider's result is discarded.
        var (mesh, _) = _linearVolumeMeshProvider.GetMesh(identifier);

        // The old mesh is replaced; the next SubWorldDraw shows the new one.
        _mesh = mesh;
    }

    public void SubWorldDraw(IGiWorldDraw worldDraw, EntityController entityController) {
        Guard.ThrowIf.Argument.IsNull(worldDraw);

        // A mesh with no vertices or no faces gives no shell, so drawing stops here.
        if (_mesh.Vertices.Count == 0 || _mesh.Faces.Count == 0) {
            return;
        }

        using GiSubEntityTraitsCookie subEntityTraitsCookie = worldDraw.SubEntityTraits().NewTraits();

        // set the transportVolume mesh color 
        subEntityTraitsCookie.SetColor(TransportVolumeColor);

        // set the transportVolume mesh transparency
        subEntityTraitsCookie.SetTransparency(TransportVolumeTransparency);

        ((IGiGeometry) worldDraw.Geometry()).Shell(_mesh.Vertices, _mesh.Faces);
    }
}
