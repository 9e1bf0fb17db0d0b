using Eldeza.ModelsRepository.BasicData.Tables;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

/// <summary>
/// Reads a documentation register's page settings as one pagination (as
/// <see cref="TableReferenceExtensions"/> does for a table reference).
/// </summary>
public static class DocumentationRegisterExtensions
{
    /// <summary>
    /// The register's pages: first and other pages' heights, their flow and gap.
    /// </summary>
    public static PlacedTablePagination ToPagination(this IDocumentationRegister register)
    {
        Guard.ThrowIf.Argument.IsNull(register);

        return new PlacedTablePagination(register.FirstPageMaxHeight, register.OtherPagesMaxHeight,
            register.PagesFlow, register.PagesGap);
    }
}
