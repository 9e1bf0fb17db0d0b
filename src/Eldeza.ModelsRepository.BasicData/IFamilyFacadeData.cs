using System;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Данные о фасаде семейства
    /// </summary>
    public interface IFamilyFacadeData
    {
        /// <summary>
        /// Имя семейства
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Описания свойств
        /// </summary>
        ConstantList<IPropertyData> Properties { get; }

        /// <summary>
        /// Флаг необходимости
        /// </summary>
        bool IsNecessary { get; }

        /// <summary>
        /// ID фасада семейства
        /// </summary>
        FamilyFacadeId FacadeId { get; }

        /// <summary>
        /// Получает область доступа к семейству
        /// </summary>
        FamilyAccessibility Accessibility { get; }

        /// <summary>
        /// Признак того, что семейство допускает модификацию
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Получает признак того, что семейство допускает наличие только одного представителя в наборе данных объекта
        /// </summary>
        bool IsSingleFamily { get; }

        /// <summary>
        /// Получает тип семейства
        /// </summary>
        FamilyType Type { get; }
    }
}
