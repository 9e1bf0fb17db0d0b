using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// The part of a paged table a section of its template stands for: the body rows, or a header or
/// footer common to the pages or of the first or last page alone.
/// </summary>
[LocalizeEnum(typeof(Strings), nameof(Strings.TableSectionKind))]
public enum TableSectionKind
{
    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeader))]
    CommonHeaderOnFirstPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderFirst))]
    FirstPageHeader,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderMiddle))]
    CommonHeaderOnEveryPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderLast))]
    LastPageHeader,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindData))]
    Data,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooter))]
    CommonFooter,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterFirst))]
    FirstPageFooter,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterMiddle))]
    CommonFooterOnEveryPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterLast))]
    LastPageFooter
}
