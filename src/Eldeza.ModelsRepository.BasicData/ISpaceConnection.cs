using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// Facade of an old-style connection point placed in space, with its own transformation; a product holds several,
/// each named by its multiple family's name.
/// </summary>
[PredefinedFamily("8c33ceba-60d8-42fd-b06b-e6b1bc699e53", "Connection")]
public interface ISpaceConnection : IConnectionPoint, IMultipleFamilyFacade
{
    /// <summary>
    /// Coordinates and orientation of the connection.
    /// </summary>
    [FamilyProperty("Transformation", "CoordinatesAndOrientation", "ModelGraphic", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
    TransformationMatrix Transformation { get; }
}
