using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData.Tables;

/// <summary>
/// The part of a paged table a section of its template stands for: the body rows, or a header or
/// footer common to the pages or of the first or last page alone.
/// </summary>
[DataEnum("A7C3E1D2-5B84-4F6A-9E21-3D7F0B6C8A45", false)]
[LocalizeEnum(typeof(Strings), nameof(Strings.TableSectionKind))]
public enum TableSectionKind
{
    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeader))]
    [DataEnumConstantName(0)]
    CommonHeaderOnFirstPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderFirst))]
    [DataEnumConstantName(1)]
    FirstPageHeader,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderMiddle))]
    [DataEnumConstantName(2)]
    CommonHeaderOnEveryPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindHeaderLast))]
    [DataEnumConstantName(3)]
    LastPageHeader,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindData))]
    [DataEnumConstantName(4)]
    Data,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooter))]
    [DataEnumConstantName(5)]
    CommonFooter,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterFirst))]
    [DataEnumConstantName(6)]
    FirstPageFooter,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterMiddle))]
    [DataEnumConstantName(7)]
    CommonFooterOnEveryPage,

    [LocalizeEnumMember(nameof(Strings.TableSectionKindFooterLast))]
    [DataEnumConstantName(8)]
    LastPageFooter
}
