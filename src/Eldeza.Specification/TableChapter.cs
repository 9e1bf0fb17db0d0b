/*
 * Turns one chapter's elements into display rows. Elements whose grouping texts all match merge
 * into one row; its count sums their proportions, and its id list names every merged element. A
 * header row holding only the numbered chapter name comes first.
 */
using System.Collections.Immutable;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Specification;
using Eldeza.Specification.SpecificationData;

using static Guard.ThrowIf.Argument;

namespace Eldeza.Specification;

internal sealed class TableChapter : ITableChapter
{
    public TableChapter(
        string id,
        string chapterName,
        int chapterNumber,
        IReadOnlyList<IDataCacheEntry<ISpecificationElementContent>> elements)
    {
        IsNull(id);
        IsNull(chapterName);
        IsNull(elements);
        Id = id;
        // The anonymous key compares by value, so elements merge only when all eight fields match;
        // Desc comes straight from GetData() and can be null. Rows are numbered in
        // first-occurrence order, so the third group of chapter 2 shows "2.3 " plus its
        // description. Count rounds the summed proportions to one decimal, midpoint away from
        // zero, then takes the ceiling: 1.04 gives 1.0 and so 1, while 1.26 gives 1.3 and so 2.
        // Entries without data add 0. TypeOrMark appends the reference document on a new line only
        // when it is non-empty.
        var rows = elements
            .GroupBy(x =>
                new
                {
                    Name = x.GetStringOrEmpty(data => data.ProductInformation?.ProductName),
                    Desc = x.GetData()?.SpecificationDescription,
                    ProductInformationCode = x.GetStringOrEmpty(data => data.SpecificationProductManufacturer?.Code),
                    ProductInformationManufacturer = x.GetStringOrEmpty(data => data.SpecificationProductManufacturer?.Manufacturer),
                    Unit = x.GetStringOrEmpty(data => data.ProductInformation?.MeasureUnit.Value),
                    Weight = x.GetStringOrEmpty(data => data.ProductInformation?.Weight.ToFormattedString()),
                    Comment = x.GetStringOrEmpty(data => data.SpecificationProject.Comment),
                    ReferenceDocument = x.GetStringOrEmpty(data => data.ProductInformation?.ReferenceDocument)
                })
            .Select((gr, index) => new Row(
                    new Dictionary<string, IRowField>
                    {
                        [SpecificationColumns.Name.ColumnId] = new RowField($"{chapterNumber}.{index + 1} {gr.Key.Desc}"),
                        [SpecificationColumns.Code.ColumnId] = new RowField(gr.Key.ProductInformationCode),
                        [SpecificationColumns.Manufacturer.ColumnId] = new RowField(gr.Key.ProductInformationManufacturer),
                        [SpecificationColumns.Count.ColumnId]
                            = new RowField(((int)Math.Ceiling(Math.Round(
                                gr.Sum(x => x.GetData()?.Proportion.Value ?? 0), 1,
                                MidpointRounding.AwayFromZero))).ToString()),
                        [SpecificationColumns.TypeOrMark.ColumnId] = new RowField(string.IsNullOrEmpty(gr.Key.ReferenceDocument)
                            ? gr.Key.Name
                            : gr.Key.Name + Environment.NewLine + gr.Key.ReferenceDocument),
                        [SpecificationColumns.MeasureUnit.ColumnId]
                            = new RowField(gr.Key.Unit),
                        [SpecificationColumns.Mass.ColumnId] = new RowField(gr.Key.Weight),
                        [SpecificationColumns.Comment.ColumnId] = new RowField(gr.Key.Comment)
                    },
                    gr.Select(x => x.Id).ToList()))
            .ToList();
        // Inserted after the data rows are numbered, so their indexes are unchanged. Chapter 2
        // named X gives the header "2. X", which carries no element ids.
        rows.Insert(
            0,
            new Row(
                new Dictionary<string, IRowField>
                {
                    [SpecificationColumns.Name.ColumnId] = new RowField($"{chapterNumber}. {chapterName}")
                },
                ImmutableArray<InstanceId>.Empty));
        Rows = rows;
    }

    public string Id { get; }
    public IReadOnlyList<Row> Rows { get; }
}
