using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// How a table is split into pages.
/// </summary>
[DataEnum("4B9D2F60-1E7C-4A83-B5D9-6C02E8F1A37B", false)]
[LocalizeEnum(typeof(Strings), nameof(Strings.TablePageMode))]
public enum TablePageMode
{
    /// <summary>
    /// One page: the table is not split.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeSingle))]
    [DataEnumConstantName(0)]
    Continuous,

    /// <summary>
    /// Pages hold at most the table's <see cref="TableTemplate.PageMaxRows"/> body rows.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeByRowCount))]
    [DataEnumConstantName(1)]
    MaximizeByRows,

    /// <summary>
    /// Pages hold body rows up to the table's <see cref="TableTemplate.PageMaxHeight"/>.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeByHeight))]
    [DataEnumConstantName(2)]
    MaximizeByHeight
}
