using Prisarix.Collections.WriteProtected.Constant.List;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.PropertyPage;

/// <summary>
///     Данные описывающие свойство семейства
/// </summary>
public interface IPropertyDescriptionData
{
    /// <summary>
    ///     ID свойства
    /// </summary>
    DataValueFieldId PropertyId { get; }

    /// <summary>
    ///     Является ли свойство 'редактируемым'
    /// </summary>
    bool IsPropertyMetaDataEditable { get; }

    /// <summary>
    ///     Является ли свойство константой, которую можно редактировать
    /// </summary>
    bool IsConstantEditable { get; }

    /// <summary>
    ///     Является ли свойство константой, которую можно редактировать формулой (или полностью формулой)
    /// </summary>
    bool IsFormulaEditable { get; }

    /// <summary>
    ///     Является ли свойство отменяемым (с возможностью отмены формулы и возвращения значения к константе)
    /// </summary>
    bool IsDiscardable { get; }

    /// <summary>
    ///     Является ли свойство взаимным (существует ли связь с другими свойствами такого же типа)
    ///     Возможно установка или снятие связи
    /// </summary>
    bool IsUnlockEditable { get; }

    /// <summary>
    ///     Доступно ли свойство для изменения
    ///     null если свойство взаимное, и для него отсутствует связь с другими свойствами этого типа
    /// </summary>
    bool? IsUnlocked { get; }

    /// <summary>
    ///     Отображаемое имя свойства
    /// </summary>
    string DisplayName { get; }

    /// <summary>
    ///     Заголовок категории свойства
    /// </summary>
    string CategoryName { get; }

    /// <summary>
    ///     Значение для отображения разьяснения свойства
    /// </summary>
    string Clarification { get; }

    /// <summary>
    ///     Значение свойства
    /// </summary>
    object? Value { get; }

    /// <summary>
    ///     Тип значения этого свойства
    /// </summary>
    Type ValueType { get; }

    /// <summary>
    ///     Водяной знак свойства или его значение по умолчанию
    /// </summary>
    string? Watermark { get; }

    /// <summary>
    ///     Состояние вычисления свойства
    /// </summary>
    PropertyEvaluationState? EvaluationState { get; }

    /// <summary>
    ///     Зависимости вычисления свойства
    /// </summary>
    EvaluationDependencies EvaluationDependencies { get; }

    /// <summary>
    ///     Допустимый диапазон свойства
    /// </summary>
    public RangeValues? RangeValidValues { get; }
}
