using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к глобальной матрице трансформации.
    /// </summary>
    [PredefinedFamily("{FCC70871-E268-4E30-B887-20B73219978F}", "GlobalTransformationMatrix")]
    [FacadeComparer(typeof(GlobalTransformationMatrixEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IGlobalTransformationMatrix:
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает матрицу трансформации.
        /// </summary>
        [FamilyProperty("Transformation", "GlobalTransformationMatrix", "ModelGraphic", PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        TransformationMatrix Transformation { get; }
    }
}
