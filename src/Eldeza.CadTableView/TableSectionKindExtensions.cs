#region

using System;
using Eldeza.ModelsRepository.BasicData.Tables;
using Prisarix.CadInterop.Objects.Primitives.Table;

#endregion

namespace Eldeza.CadTableView;

/// <summary>
/// Provides conversion methods for table section kinds.
/// </summary>
internal static class TableSectionKindExtensions
{
    extension(TableSectionKind kind)
    {
        /// <summary>
        /// Converts the table section kind to the corresponding CAD library section type.
        /// </summary>
        /// <returns>The corresponding CAD library section type.</returns>
        public McTableSectionType ToCadSectionType()
        {
            // The mapping is one to one. A kind with no case here, such as one added later or an
            // undefined cast value, throws instead of falling back to a default section.
            return kind switch
            {
                TableSectionKind.CommonHeaderOnFirstPage => McTableSectionType.CommonHeaderOnFirstPage,
                TableSectionKind.FirstPageHeader => McTableSectionType.FirstPageHeader,
                TableSectionKind.CommonHeaderOnEveryPage => McTableSectionType.CommonHeaderOnEveryPage,
                TableSectionKind.LastPageHeader => McTableSectionType.LastPageHeader,
                TableSectionKind.Data => McTableSectionType.Data,
                TableSectionKind.CommonFooter => McTableSectionType.CommonFooter,
                TableSectionKind.FirstPageFooter => McTableSectionType.FirstPageFooter,
                TableSectionKind.CommonFooterOnEveryPage => McTableSectionType.CommonFooterOnEveryPage,
                TableSectionKind.LastPageFooter => McTableSectionType.LastPageFooter,
                _ => throw new ArgumentOutOfRangeException(nameof(kind), kind, null)
            };
        }
    }
}
