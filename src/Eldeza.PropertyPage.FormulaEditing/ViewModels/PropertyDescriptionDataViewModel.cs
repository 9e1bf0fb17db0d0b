using System;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.PropertyPage.FormulaEditing.ViewModels
{
    /// <summary>
    /// Модель представления описания свойства
    /// </summary>
    public sealed class PropertyDescriptionDataViewModel
    {
        /// <summary>
        /// Конструктор неопределённого свойства зависимой фамилии
        /// </summary>
        /// <param name="fieldId">Идентификатор поля</param>
        internal PropertyDescriptionDataViewModel(InstanceFieldId fieldId)
        {
            // Only this constructor sets the flag, so a value built from an InstanceFieldId alone
            // is the one that marks an unknown property.
            IsUndefined = true;
            // The display name and type name come from fixed resource strings; CategoryName, Value
            // and ValueType stay null for an undefined property.
            DisplayName = Resources.Strings.UndefinedName;
            LocalizedTypeName = Resources.Strings.UndefinedType;
            // The field id is kept even when the property is unknown, so the entry can still be
            // matched to its field.
            FieldId = fieldId;
        }
        /// <summary>
        /// Конструктор описателя свойства
        /// </summary>
        /// <param name="ownerFamilyId">Идентификатор фамилии-владельца свойтсва</param>
        /// <param name="descriptionData">Описание свойства</param>
        /// <param name="localizedTypeName">Отображаемое имя типа свойства</param>
        internal PropertyDescriptionDataViewModel(FamilyId ownerFamilyId, IPropertyDescriptionData descriptionData, string localizedTypeName)
        {
            // Both arguments are checked before any assignment, so a failed check leaves no
            // half-built descriptor.
            Guard.ThrowIf.Argument.IsNull(descriptionData, nameof(descriptionData));
            Guard.ThrowIf.Argument.IsNull(localizedTypeName, nameof(localizedTypeName));

            LocalizedTypeName = localizedTypeName;
            // The field id pairs the owner family passed in with the property id from the
            // description, so the same property under two families yields two different ids.
            FieldId = new InstanceFieldId(ownerFamilyId, descriptionData.PropertyId);
            DisplayName = descriptionData.DisplayName;
            CategoryName = descriptionData.CategoryName;
            Value = descriptionData.Value;
            ValueType = descriptionData.ValueType;
        }
        /// <summary>
        /// Свойство неизвестно
        /// </summary>
        public bool IsUndefined { get; }
        /// <summary>
        /// Идентификатор поля
        /// </summary>
        public InstanceFieldId FieldId { get; }
        /// <summary>
        /// Отображаемое имя
        /// </summary>
        public string DisplayName { get; }
        /// <summary>
        /// Локализованное имя категории
        /// </summary>
        public string CategoryName { get; }
        /// <summary>
        /// Значение свойства
        /// </summary>
        /// <remarks>
        /// Утверждается, что значение может иметь один из типов <see href="https://learn.microsoft.com/dotnet/api/system.type.typecode"/>
        /// </remarks>
        public object Value { get; }
        /// <summary>
        /// Класс свойства
        /// </summary>
        public string LocalizedTypeName { get; }
        /// <summary>
        /// Тип, ассоциированный со свойством
        /// </summary>
        public Type ValueType { get; }
    }
}
