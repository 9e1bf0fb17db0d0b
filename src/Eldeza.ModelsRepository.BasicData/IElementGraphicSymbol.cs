using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.BasicData.FacadeComparers;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Фасад для доступа к данным Имя символа
    /// </summary>
    [PredefinedFamily("{BDDFE73D-6FDA-4EA5-BD62-CCB151F293A4}", "GraphicSymbol")]
    [FacadeComparer(typeof(ElementGraphicSymbolEqualityComparer))]
    public interface IElementGraphicSymbol:
        IGraphicSymbol,
        IBlanketObject,
        IViewDocumentFamily,
        IMultipleFamilyFacade
    {
        /// <summary>
        /// Получает символ
        /// </summary>
        [FamilyProperty("GraphicSymbol", "GraphicSymbol", "GraphicSymbol", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        GraphicSymbolPath GraphicSymbol { get; }

        /// <summary>
        /// Получает признак того, что необходимо подгонять размер символа в соответствии с размерами виртуального прямоугольника в символе
        /// </summary>
        [FamilyProperty("ResizeToFit", "ResizeToFit", "GraphicSymbol", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        bool ResizeToFit { get; }

        /// <summary>
        /// Получает тип изменения размера символа
        /// </summary>
        [FamilyProperty("ResizeMode", "ResizeMode", "GraphicSymbol", PropertyEditMode.ReadOnly, null, LockState.AlwaysLock)]
        GraphicSymbolResizeMode ResizeMode { get; }
    }
}
