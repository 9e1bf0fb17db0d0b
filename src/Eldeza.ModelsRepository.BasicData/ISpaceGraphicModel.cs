/*
 * Declares the model graphic facade, a single family marked with NecessarilyFamily whose only
 * value is a per-instance transformation matrix.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.BasicData.Properties;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary>
/// The registered name ModelGraphic is a literal here, while the property attribute takes the same
/// name through nameof(ModelGraphic). Renaming that class changes only the latter.
/// </summary>
[PredefinedFamily("{189D9F58-40B9-46A8-8221-317631FCFAFE}", "ModelGraphic")]
[FacadeComparer(typeof(SpaceGraphicModelEqualityComparer))]
[NecessarilyFamily]
public interface ISpaceGraphicModel : ISingleFamilyFacade
{
    /// <summary>
    /// Stored under the coordinates-and-orientation display key, hidden; a per-instance value, unlocked at the empty context.
    /// </summary>
    [FamilyProperty(nameof(Graphic.ModelGraphic.Transformation), nameof(CoordinatesAndOrientation), nameof(ModelGraphic),
                    PropertyEditMode.Hidden, lockState: LockState.AlwaysUnlockOnEmptyContext)]
    TransformationMatrix Transformation { get; }
}
