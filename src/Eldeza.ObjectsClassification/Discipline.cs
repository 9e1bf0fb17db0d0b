/*
 * Defines the disciplines that Classification members name through DefaultDiscipline, each
 * numbered for DataEnum and localized from Resources.Strings. The Other key is shared with
 * Classification.Other.
 */
namespace Eldeza.ObjectsClassification;

using Eldeza.DataEnum;
using Eldeza.Localization;

/// <summary>
/// Дисциплины.
/// </summary>
[DataEnum("{C9B63C6B-E3A3-4a03-BD63-6BA69B986317}", true)]
[LocalizeEnum(typeof(Resources.Strings), nameof(Resources.Strings.Discipline))]
public enum Discipline
{
    #region Other

    /// <summary>
    /// The implicit value 0 equals its DataEnumConstantName, just as Architectural's implicit 1
    /// does.
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember(nameof(Resources.Strings.Other))]
    Other,

    #endregion

    #region Architectural

    /// <remarks>
    /// Архитектурный раздел.
    /// </remarks>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember(nameof(Resources.Strings.Architectural))]
    Architectural

    #endregion
}
