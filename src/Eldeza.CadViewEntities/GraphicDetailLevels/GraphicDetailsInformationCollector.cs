/*
 * Records each instance that has graphics in three shared places: its bounding box, moved into
 * scene space, goes to the scene objects controller; its id goes to a set; and its precision
 * ranges go to a thresholds collector. The public constructor starts from the identity matrix.
 * PushTransformationMatrix returns a copy for a nested model that carries the combined matrix and
 * shares the same three targets. Because this is a readonly struct, a pushed copy never alters its
 * parent, so leaving a nested model just means using the previous value again.
 */
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

public readonly struct GraphicDetailsInformationCollector
{
    private readonly HashSet<InstanceId> _objectsWithGraphics;
    /// <summary>
    /// Placement of the current model in scene space, accumulated over every push.
    /// </summary>
    private readonly TransformationMatrixStruct _aggregatedModelTransformationMatrix;
    private readonly IConcurrentSceneObjectsController _sceneObjectsController;
    private readonly GraphicThresholdsCollector _thresholdsCollector;

    internal GraphicDetailsInformationCollector(
        IConcurrentSceneObjectsController sceneObjectsController,
        GraphicThresholdsCollector thresholdsCollector,
        HashSet<InstanceId> objectsWithGraphics)
    {
        ThrowIf.Argument.IsNull(objectsWithGraphics);
        ThrowIf.Argument.IsNull(thresholdsCollector);
        ThrowIf.Argument.IsNull(sceneObjectsController);

        _sceneObjectsController = sceneObjectsController;
        _thresholdsCollector = thresholdsCollector;
        _objectsWithGraphics = objectsWithGraphics;
        _aggregatedModelTransformationMatrix = TransformationMatrixStruct.Identity;
    }

    /// <summary>
    /// No null checks here, because it is only called from PushTransformationMatrix with fields of
    /// an instance that was already checked.
    /// </summary>
    private GraphicDetailsInformationCollector(
        IConcurrentSceneObjectsController sceneObjectsController,
        GraphicThresholdsCollector thresholdsCollector,
        HashSet<InstanceId> objectsWithGraphics,
        in TransformationMatrixStruct aggregatedModelTransformationMatrix )
    {
        _sceneObjectsController = sceneObjectsController;
        _thresholdsCollector = thresholdsCollector;
        _objectsWithGraphics = objectsWithGraphics;
        _aggregatedModelTransformationMatrix = aggregatedModelTransformationMatrix;
    }

    /// <summary>
    /// A collector for a nested model placed by <paramref name="transformationMatrix"/> in this one's space: the
    /// nested model's bounds go through its matrix first, then through this collector's; the collections are shared.
    /// </summary>
    public GraphicDetailsInformationCollector PushTransformationMatrix(in TransformationMatrixStruct transformationMatrix)
    {
        TransformationMatrix aggregated = (TransformationMatrix)_aggregatedModelTransformationMatrix * transformationMatrix;
        return new GraphicDetailsInformationCollector(_sceneObjectsController, _thresholdsCollector, _objectsWithGraphics, aggregated);
    }

    public void ConfigureGraphicDetailLevels(
        InstanceId targetId,
        System.Collections.Immutable.ImmutableArray<MeshDecimation.PrecisionRange> precisionLevels,
        BoundingBox3D boundingBox3D)
    {
        var transformed = boundingBox3D.TransformBy(_aggregatedModelTransformationMatrix);
        _sceneObjectsController.AddOrUpdateObject(targetId, transformed);
        // A repeated id leaves the set unchanged, since HashSet.Add ignores duplicates.
        _objectsWithGraphics.Add(targetId);
        _thresholdsCollector.AddThresholds(precisionLevels);
    }
}
