/*
 * Stores a TableTemplate in a product as a tree of predefined families and removes such families
 * again. Write first adds one root family and then, using the root's FamilyId as TemplateId, adds
 * one family per column, row, cell override, merged region and text style. The root has to be
 * written first, because each child family records its id. Positions are not kept as list order;
 * each child family stores its own indexes instead. Remove works by family type, not by template.
 */
using System.Linq;
using Eldeza.ModelsRepository.BasicData.Tables;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.Tables;

internal static class TableTemplateFamilies
{
    /// <summary>
    /// Deletes every family of the six table-template kinds in the product, whichever template it
    /// belongs to. Child kinds are removed after the root kind, but no call here depends on that
    /// order.
    /// </summary>
    public static void Remove(IProduct product)
    {
        Guard.ThrowIf.Argument.IsNull(product);

        RemoveFamilies<ITableTemplate>(product);
        RemoveFamilies<ITableTemplateColumn>(product);
        RemoveFamilies<ITableTemplateRow>(product);
        RemoveFamilies<ITableTemplateCell>(product);
        RemoveFamilies<ITableTemplateMergedRegion>(product);
        RemoveFamilies<ITableTemplateTextStyle>(product);
    }

    public static FamilyId Write(IProduct product, TableTemplate template)
    {
        // Both arguments are checked before anything is added, so a null argument leaves the
        // product unchanged.
        Guard.ThrowIf.Argument.IsNull(template);
        Guard.ThrowIf.Argument.IsNull(product);

        // Each child family below is linked to this id, so the root family must exist before any
        // of them is written.
        var templateFamilyId = WriteRoot(product, template);
        WriteColumns(product, templateFamilyId, template.Columns);
        WriteSections(product, templateFamilyId, template.Sections);
        WriteTextStyles(product, templateFamilyId, template.TextStyles);

        return templateFamilyId;
    }

    private static void RemoveFamilies<T>(IProduct product) where T : class, IPredefinedFamilyFacade
    {
        // ToList copies the facades into a list before any removal, so the loop does not enumerate
        // a source that its own removals change. The result of TryRemoveFamily is ignored.
        foreach (var facade in product.GetPredefinedFacades<T>().ToList())
        {
            product.TryRemoveFamily(facade.FamilyId.DataObjectId);
        }
    }

    private static FamilyId WriteRoot(IProduct product, TableTemplate template)
    {
        // The root family holds only the template-wide settings; everything held in lists is
        // written as separate families by the other methods.
        var templateFacade = product.AddFamilyOrThrow<ITableTemplate>();

        templateFacade.EditableFacade()
            .SetProperty(root => root.DefaultCellStyle, template.DefaultCellStyle)
            .SetProperty(root => root.RowsBottomToTop, template.RowsBottomToTop)
            .SetProperty(root => root.DecimalSeparators, template.DecimalSeparators)
            ;

        return templateFacade.Id;
    }

    private static void WriteColumns(IProduct product, FamilyId templateId, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateColumn> columns)
    {
        // The loop position becomes the stored Index, which is how column order survives. For
        // example, the third column gets Index 2. An empty list adds no column families.
        for (var i = 0; i < columns.Count; i++)
        {
            var column = columns[i];

            product.AddPredefinedFamily<ITableTemplateColumn>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.Index, i)
                .SetProperty(family => family.Width, column.Width)
                .SetProperty(family => family.Hidden, column.Hidden)
                ;
        }
    }

    private static void WriteSections(IProduct product, FamilyId templateId, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateSection> sections)
    {
        // The section's list position becomes its SectionIndex, and all three child writers share
        // it. For example, every row, cell and merged region of the second section is written with
        // SectionIndex 1.
        for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
        {
            var section = sections[sectionIndex];

            WriteRows(product, templateId, sectionIndex, section.Kind, section.Rows);
            WriteCellOverrides(product, templateId, sectionIndex, section.CellOverrides);
            WriteMergedRegions(product, templateId, sectionIndex, section.MergedRegions);
        }
    }

    private static void WriteRows(IProduct product, FamilyId templateId, int sectionIndex, TableSectionKind sectionKind, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateRow> rows)
    {
        for (var rowIndex = 0; rowIndex < rows.Count; rowIndex++)
        {
            var row = rows[rowIndex];

            // A row is identified by the pair of SectionIndex and IndexWithinSection, so the first
            // row of section 1 gets IndexWithinSection 0, not a table-wide row number. The
            // section's Kind is copied onto every row of that section.
            product.AddPredefinedFamily<ITableTemplateRow>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.SectionIndex, sectionIndex)
                .SetProperty(family => family.IndexWithinSection, rowIndex)
                .SetProperty(family => family.SectionKind, sectionKind)
                .SetProperty(family => family.Height, row.Height)
                ;
        }
    }

    private static void WriteCellOverrides(IProduct product, FamilyId templateId, int sectionIndex, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateCellOverride> cellOverrides)
    {
        foreach (var cellOverride in cellOverrides)
        {
            // A cell override is located by section, row within section and column. Its row and
            // column come from the override itself, not from its position in the list.
            var cellFacade = product.AddPredefinedFamily<ITableTemplateCell>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.SectionIndex, sectionIndex)
                .SetProperty(family => family.RowIndexWithinSection, cellOverride.RowIndex)
                .SetProperty(family => family.ColumnIndex, cellOverride.ColumnIndex)
                ;

            // Text is set only when it is non-empty and the style only when it is non-null, so an
            // override that carries only a style leaves the cell family's Text unset.
            if (!string.IsNullOrEmpty(cellOverride.Text))
            {
                cellFacade.SetProperty(family => family.Text, cellOverride.Text);
            }

            if (cellOverride.StyleOverride is not null)
            {
                cellFacade.SetProperty(family => family.StyleOverride, cellOverride.StyleOverride);
            }
        }
    }

    private static void WriteMergedRegions(IProduct product, FamilyId templateId, int sectionIndex, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateMergedRegion> mergedRegions)
    {
        foreach (var mergedRegion in mergedRegions)
        {
            // Top and Bottom are stored as rows within the section, matching how rows are
            // numbered. Left and Right are column indexes.
            product.AddPredefinedFamily<ITableTemplateMergedRegion>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.SectionIndex, sectionIndex)
                .SetProperty(family => family.Left, mergedRegion.Left)
                .SetProperty(family => family.TopWithinSection, mergedRegion.Top)
                .SetProperty(family => family.Right, mergedRegion.Right)
                .SetProperty(family => family.BottomWithinSection, mergedRegion.Bottom)
                ;
        }
    }

    private static void WriteTextStyles(IProduct product, FamilyId templateId, Prisarix.Collections.WriteProtected.Constant.List.ConstantList<TableTemplateTextStyle> textStyles)
    {
        foreach (var textStyle in textStyles)
        {
            // Text styles belong to the whole template rather than to a section, so they store no
            // index. All fields are copied without any check.
            product.AddPredefinedFamily<ITableTemplateTextStyle>().EditableFacade()
                .SetProperty(family => family.TemplateId, templateId)
                .SetProperty(family => family.StyleName, textStyle.StyleName)
                .SetProperty(family => family.FontFileName, textStyle.FontFileName)
                .SetProperty(family => family.Height, textStyle.Height)
                .SetProperty(family => family.Bold, textStyle.Bold)
                .SetProperty(family => family.Italic, textStyle.Italic)
                .SetProperty(family => family.TrueTypeFontName, textStyle.TrueTypeFontName)
                .SetProperty(family => family.Charset, textStyle.Charset)
                .SetProperty(family => family.FontPitch, textStyle.FontPitch)
                .SetProperty(family => family.FontFamily, textStyle.FontFamily)
                .SetProperty(family => family.ObliquingAngle, textStyle.ObliquingAngle)
                .SetProperty(family => family.BigFontFileName, textStyle.BigFontFileName)
                .SetProperty(family => family.XScale, textStyle.XScale)
                ;
        }
    }
}
