using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным представления IFC данных
    /// </summary>
    [PredefinedFamily("{3163331A-97A6-4069-AB92-9665C9C1D91B}", "IfcGraphics")]
    [FacadeComparer(typeof(IfcGraphicsEqualityComparer))]
    [FamilyWithLimitedAccess(FamilyAccessibility.Hidden)]
    public interface IIfcGraphics:
        IDwgViewIsForbidden,
        IHiddenProduct,
        ISingleFamilyFacade
    {
        /// <summary>
        /// Получает индекс оболочки
        /// </summary>
        [FamilyProperty("IfcShellIndex", "IfcShellIndex", "IfcCategory", PropertyEditMode.Editable, null, LockState.LockDefault)]
        int IfcShellIndex { get; }
    }
}
