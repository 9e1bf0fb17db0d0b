using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.Editor.Basic.Events.Documentation;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// What the stamp sheets call back into while they cut a table on a document sheet.
/// </summary>
internal interface ITableInStampSheetCutting
{
    /// <summary>
    /// Reads the inner frame of the stamp of <paramref name="frameFormat"/> on the sheet.
    /// </summary>
    bool TryReadInnerFrame(CadController cadController, StampFrameFormat frameFormat, out InnerFrame frame);

    /// <summary>
    /// Prepares the table's block split by <paramref name="paging"/>.
    /// </summary>
    bool TryPrepareBlock(CadController cadController, TablePaging paging, [NotNullWhen(true)] out TableBlock? tableBlock);

    /// <summary>
    /// The placement of a table page whose origin is <paramref name="tableOrigin"/>.
    /// </summary>
    TablePagePlacement PagePlacementAt(Position3D tableOrigin);
}
