using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.ObjectsProperties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Constructions.Reactors;

/// <summary>
/// Sets a new level's elevation mark by moving the level's placement to that height; its axes and its position in plan
/// are kept.
/// </summary>
internal sealed class LevelElevationMarkPropertyInstanceValueSetter : ICustomPropertyInstanceValueSetter
{
    private readonly ProductInstanceId _levelId;

    public LevelElevationMarkPropertyInstanceValueSetter(ProductInstanceId levelId)
    {
        _levelId = levelId;
    }

    /// <summary>
    /// The elevation mark is always writable.
    /// </summary>
    public bool IsReadOnlyForced()
    {
        return false;
    }

    /// <summary>
    /// Does nothing when the level or its space graphic model is missing.
    /// </summary>
    public void SetValue(object value, RepositoryWriteAccess writeAccess)
    {
        Guard.ThrowIf.Argument.IsNull(value);
        Guard.ThrowIf.Argument.IsNull(writeAccess);

        if (!writeAccess.TryGetProductInstance(_levelId, out var level) ||
            !level.TryGetPredefinedFamily<ISpaceGraphicModel>(out var spaceGraphicModel))
        {
            return;
        }

        spaceGraphicModel.EditableFacade().SetProperty(model => model.Transformation, placement =>
        {
            var translation = new Position3D(placement.Translation.X, placement.Translation.Y, (Meter)value);
            Vector3 xAxis = placement.XAxis, yAxis = placement.YAxis, zAxis = placement.ZAxis;
            return new TransformationMatrix(ref translation, ref xAxis, ref yAxis, ref zAxis);
        });
    }
}
