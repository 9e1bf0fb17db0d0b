using System.Collections.Generic;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.PredefinedFamilies.Enums;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Данные о свойстве семейства
    /// </summary>
    public interface IPropertyData
    {
        /// <summary>
        /// Имя свойства
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Имя категории семейства
        /// </summary>
        string CategoryName { get; }

        /// <summary>
        /// Тип свойства
        /// </summary>
        ITypeDefinition Type { get; }

        /// <summary>
        /// ID столбца данных, соответствующей этому свойству в таблице дынных типа семейства в базе данных
        /// </summary>
        DataValueFieldId Id { get; }

        /// <summary>
        /// Множество значений
        /// </summary>
        IReadOnlyList<CustomEnumValue> RangeValidValues { get; }

        /// <summary>
        /// Клариификация имени свойства
        /// </summary>
        string Clarification { get; }

        /// <summary>
        /// Режим редактирования
        /// </summary>
        PropertyEditMode EditMode { get; }

        /// <summary>
        /// Получает тип объекта, на который должно ссылаться данное свойство
        /// </summary>
        ReferencedObjectType? ReferencedObjectType { get; }
    }
}
