/*
 * Represents one output row, either a data row carrying cell strings or a separator with no cells;
 * the private constructor forces every row to be built through the two factory methods.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;


namespace Eldeza.TableView;


public sealed class TableViewDocumentRow
{
    private TableViewDocumentRow(ConstantList<string> cells,
                                 bool isSeparator)
    {
        Cells = cells;
        IsSeparator = isSeparator;
    }


    public ConstantList<string> Cells { get; }

    public bool IsSeparator { get; }


    public static TableViewDocumentRow CreateDataRow(ConstantList<string> cells)
    {
        // A default, uninitialized ConstantList is rejected here.
        ThrowIf.Argument.IsStructNotInitialized(cells.IsValid, nameof(cells));

        return new(cells, false);
    }

    public static TableViewDocumentRow CreateSeparator()
    {
        return new(ConstantList<string>.Empty, true);
    }
}
