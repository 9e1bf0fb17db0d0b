using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadProjectDemo.Commands.Tables;

/// <summary>
/// The repository commands that put a table (a table reference or a documentation register) on a sheet: at a point or
/// into a stamp of the sheet.
/// </summary>
internal interface ITablePlacementCommands
{
    /// <summary>
    /// The command inserting the table on the sheet with the given transformation.
    /// </summary>
    IFallibleRepositoryCommand<EmptyOutput> CreateInsertCommand(ViewId sheetId, TransformationMatrix transformation);

    /// <summary>
    /// The command placing the table in the given stamp of the sheet.
    /// </summary>
    IFallibleRepositoryCommand<EmptyOutput> CreatePlaceInStampCommand(ViewId sheetId, FamilyId stampId);
}
