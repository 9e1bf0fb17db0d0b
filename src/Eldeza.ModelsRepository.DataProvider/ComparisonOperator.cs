using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.DataProvider.Resources;

namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The stored numbers must stay fixed, as saved conditions refer to them; the symbol operators are
/// shown as is, without localisation.
/// </summary>
[DataEnum("D443585F-0537-4B9C-AD85-EF60EFC66032")]
[LocalizeEnum(typeof(Strings), "ComparisonOperator")]
public enum ComparisonOperator
{
    /// <summary>
    /// Not specified
    /// </summary>
    [DataEnumConstantName(0)]
    [LocalizeEnumMember("NotSpecified")]
    NotSpecified,
    
    /// <summary>
    /// a = b
    /// </summary>
    [DataEnumConstantName(1)]
    [LocalizeEnumMember("=", LocalizeMode.NoLocalization)]
    Equal,

    /// <summary>
    /// a != b
    /// </summary>
    [DataEnumConstantName(2)]
    [LocalizeEnumMember("≠", LocalizeMode.NoLocalization)]
    NotEqual,

    /// <summary>
    /// a > b
    /// </summary>
    [DataEnumConstantName(3)]
    [LocalizeEnumMember("≻", LocalizeMode.NoLocalization)]
    Greater,

    /// <summary>
    /// a &lt; b
    /// </summary>
    [DataEnumConstantName(4)]
    [LocalizeEnumMember("≺", LocalizeMode.NoLocalization)]
    Less,

    /// <summary>
    /// a >= b
    /// </summary>
    [DataEnumConstantName(5)]
    [LocalizeEnumMember("≥", LocalizeMode.NoLocalization)]
    GreaterOrEqual,

    /// <summary>
    /// a &lt;= b
    /// </summary>
    [DataEnumConstantName(6)]
    [LocalizeEnumMember("≤", LocalizeMode.NoLocalization)]
    LessOrEqual,

    /// <summary>
    /// &quot;a&quot; contains &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(7)]
    [LocalizeEnumMember("Contains")]
    Contains,

    /// <summary>
    /// &quot;a&quot; does not contains &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(8)]
    [LocalizeEnumMember("DoesNotContain")]
    NotContains,

    /// <summary>
    /// &quot;a&quot; starts with &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(9)]
    [LocalizeEnumMember("StartsWith")]
    StartsWith,

    /// <summary>
    /// &quot;a&quot; does not starts with &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(10)]
    [LocalizeEnumMember("DoesNotStartWith")]
    DoesNotStartWith,

    /// <summary>
    /// &quot;a&quot; ends with &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(11)]
    [LocalizeEnumMember("EndsWith")]
    EndsWith,

    /// <summary>
    /// &quot;a&quot; does not ends with &quot;b&quot;
    /// </summary>
    [DataEnumConstantName(12)]
    [LocalizeEnumMember("DoesNotEndWith")]
    DoesNotEndWith
}
