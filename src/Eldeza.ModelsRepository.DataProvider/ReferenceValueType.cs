using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Тип ссылки, строки, содержащей ссылку
/// </summary>
[DataEnum(dictIdString: "D0FF9FD0-BD05-4A1C-915A-64C9CA282394", writable: false)]
[LocalizeEnum(typeof(Strings), nameof(Strings.ReferenceValueType))]
public enum ReferenceValueType
{
    /// <summary>
    /// Константное значение
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.ConstantValue))]
    [DataEnumConstantName((int)Constant)]
    Constant = 0,

    /// <summary>
    /// Формульное значение
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.FormulaValue))]
    [DataEnumConstantName((int)Formula)]
    Formula = 1
}
