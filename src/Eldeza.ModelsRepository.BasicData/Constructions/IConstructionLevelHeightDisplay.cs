using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Семейство отображения дополнительной информации о привязке вложенной графики к конструкции.
    /// </summary>
    [PredefinedFamily("{53BDC047-07D7-4E2D-886F-1C9AB61D3EF3}", "HeightFromLevel")]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    [FacadeComparer(typeof(ConstructionLevelHeightDisplayEqualityComparer))]
    public interface IConstructionLevelHeightDisplay : ISingleFamilyFacade
    {
        /// <summary>
        /// Отметка привязываемой графики относительно уровня конструкции.
        /// </summary>
        [FamilyProperty(nameof(HeightFromLevel), "HeightFromLevel", "ConstructionBindingDisplay", PropertyEditMode.ReadOnly, null, LockState.LockDefault)]
        Meter HeightFromLevel { get; }
    }
}
