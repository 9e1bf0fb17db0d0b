using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// How a table is split into pages.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.TablePageMode))]
public enum TablePageMode
{
    /// <summary>
    /// One page: the table is not split.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeSingle))]
    Continuous,

    /// <summary>
    /// Pages hold at most the table's <see cref="TableTemplate.PageMaxRows"/> body rows.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeByRowCount))]
    MaximizeByRows,

    /// <summary>
    /// Pages hold body rows up to the table's <see cref="TableTemplate.PageMaxHeight"/>.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.TablePageModeByHeight))]
    MaximizeByHeight
}
