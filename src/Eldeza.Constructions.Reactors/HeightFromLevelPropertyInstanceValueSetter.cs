/*
 * Sets an object's height relative to a level by rewriting the object's placement. SetValue first
 * reads the level's transformation through the provider and turns it into a level plane. It then
 * finds the object and its space graphic model. Only when all three steps succeed does it replace
 * the Transformation property, moving the translation to the given height while keeping the axes.
 * If any step fails, the call returns without changing anything.
 */
using Eldeza.Constructions.RouterProviders;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.SpaceModel;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.Constructions.Reactors;

internal sealed class HeightFromLevelPropertyInstanceValueSetter
    : ICustomPropertyInstanceValueSetter
{
    /// <summary>
    /// The provider and both ids are fixed for the life of the setter, so one setter always writes
    /// the same object against the same level.
    /// </summary>
    private readonly IConcurrentProductInstanceTransformationProvider _transformationProvider;
    private readonly ProductInstanceId _objectId;
    private readonly ProductInstanceId _levelId;

    public HeightFromLevelPropertyInstanceValueSetter(
        IConcurrentProductInstanceTransformationProvider transformationProvider,
        ProductInstanceId objectId,
        ProductInstanceId levelId)
    {
        Argument.IsNull(transformationProvider);

        _transformationProvider = transformationProvider;
        _objectId = objectId;
        _levelId = levelId;
    }

    /// <summary>
    /// The value is never forced read-only by this setter.
    /// </summary>
    public bool IsReadOnlyForced()
    {
        return false;
    }

    public void SetValue(object value, RepositoryWriteAccess writeAccess)
    {
        Argument.IsNull(value);

        // The && chain short-circuits. If no plane can be built from the level's transformation,
        // the object is never looked up.
        if (
            LevelPlane.TryCreate(
                _transformationProvider.GetProductInstanceTransformation(
                    writeAccess.ReadAccess,
                    _levelId),
                out var levelPlane) &&
            writeAccess.TryGetProductInstance(_objectId, out var instance) &&
            instance.TryGetPredefinedFamily<ISpaceGraphicModel>(
                out var spaceGraphicModelInstance))
        {
            // A value that is not a Meter fails this cast with an InvalidCastException.
            var height = (Meter)value;

            spaceGraphicModelInstance.EditableFacade()
                .SetProperty(
                    model => model.Transformation,
                    placement =>
                    {
                        // Only the translation is recomputed from the level plane, so the object's
                        // orientation stays as it was.
                        var translation =
                            levelPlane.MoveToHeight(placement.Translation, height);

                        var xAxis = placement.XAxis;
                        var yAxis = placement.YAxis;
                        var zAxis = placement.ZAxis;

                        return new(translation, xAxis, yAxis, zAxis);
                    });
        }
    }
}
