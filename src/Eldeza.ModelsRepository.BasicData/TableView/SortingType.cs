using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.TableView;

/// <summary>
/// How a table view column sorts its rows.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.Sorting))]
[DataEnum("FEB01131-ED4F-4AD0-9961-342171BD726C", false)]
public enum SortingType
{
    /// <summary>
    /// The column does not sort.
    /// </summary>
    [LocalizeEnumMember(nameof(Strings.DoNotSort))]
    [DataEnumConstantName(0)] None,

    [LocalizeEnumMember(nameof(Strings.AscendingOrder))]
    [DataEnumConstantName(1)] Ascending,

    [LocalizeEnumMember(nameof(Strings.DescendingOrder))]
    [DataEnumConstantName(2)] Descending
}
