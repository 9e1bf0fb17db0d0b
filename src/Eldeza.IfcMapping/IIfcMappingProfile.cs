using System.Diagnostics.CodeAnalysis;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.IfcMapping;

/// <summary>
///     Профиль экспорта и импорта объектов Ifc.
/// </summary>
public interface IIfcMappingProfile
{
    /// <summary>
    ///     Упорядоченный по номерам этапов трансляции массив правил трансляции классов
    /// </summary>
    /// <returns>Упорядоченный по <see cref="IIfcMappingClassTranslationRule.SerialNumber"/> массив правил</returns>
    ConstantList<IIfcMappingClassTranslationRule> GetOrderedClassTranslationRules();

    /// <summary>
    /// Returns true with the rule and a null error. Returns false with an error text, and the rule
    /// may then be null.
    /// </summary>
    bool TryGetClassTranslationRule(Eldeza.ModelsRepository.DataProvider.IfcObjectClass ifcObjectClass,
        [MaybeNullWhen(false)]
        out IIfcMappingClassTranslationRule classTranslationRule,
        [MaybeNullWhen(true)]
        out string error);
}
