using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным параметрической графики.
    /// </summary>
    [PredefinedFamily("{DBE9525E-2BE6-4B86-90FE-64C0E3D04C6F}", "ParametricGraphic")]
    [FacadeComparer(typeof(ParametricGraphicEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [DisallowedCyclicDependenciesAtComponentLevelFamily]
    public interface IParametricGraphic:
        IGraphic,
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает параметры контура сечения.
        /// </summary>
        [FamilyProperty("Data", "Data", "ParametricGraphic", PropertyEditMode.Hidden, null, LockState.AlwaysLock)]
        byte[] Data { get; }

        /// <summary>
        /// Получает цвет графики.
        /// </summary>
        [FamilyProperty("Color", "Color", "ParametricGraphic", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        Color Color { get; }

        /// <summary>
        /// Получает вычисленное состояние параметрической графики.
        /// </summary>
        [FamilyProperty("ParametricGraphicState", "ParametricGraphicState", "ParametricGraphic", PropertyEditMode.Editable, null, LockState.AlwaysLock)]
        ParametricGraphicState ParametricGraphicState { get; }
    }
}
