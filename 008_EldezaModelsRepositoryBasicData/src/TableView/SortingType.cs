using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.TableView;

/// <summary>
/// How a table view column sorts its rows.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.Sorting))]
public enum SortingType
{
    /// <summary>
    /// The column does not sort.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.DoNotSort))]
    None,

    [LocalizeEnumMember(nameof(Strings.AscendingOrder))]
    Ascending,

    [LocalizeEnumMember(nameof(Strings.DescendingOrder))]
    Descending
}
