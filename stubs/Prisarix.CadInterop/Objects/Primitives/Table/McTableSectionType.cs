// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the kind of a table section.
namespace Prisarix.CadInterop.Objects.Primitives.Table
{
    /// <summary>
    /// Which headers, footers or data of the pages a section is.
    /// </summary>
    public enum McTableSectionType
    {
        CommonHeaderOnFirstPage,
        FirstPageHeader,
        CommonHeaderOnEveryPage,
        LastPageHeader,
        Data,
        CommonFooter,
        FirstPageFooter,
        CommonFooterOnEveryPage,
        LastPageFooter,
    }
}
