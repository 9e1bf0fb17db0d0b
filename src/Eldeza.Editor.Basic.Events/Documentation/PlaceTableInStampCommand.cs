/*
 * Base for commands that place a table inside a stamp on a sheet: it keeps the sheet's view id and
 * the stamp's family id, and all subclasses share one Name.
 */
using Eldeza.Editor.Basic.Events.Resources;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.Documentation;

public abstract class PlaceTableInStampCommand : IFallibleRepositoryCommand<EmptyOutput>
{
    protected PlaceTableInStampCommand(ViewId sheetId, FamilyId stampId)
    {
        SheetId = sheetId;
        StampId = stampId;
    }

    public string Name => Strings.PlaceTableInStampCommand;
    public ViewId SheetId { get; }
    public FamilyId StampId { get; }
}
