/*
 * Places the working-drawings register in a stamp; the case is chosen by type.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class PlaceWorkingDrawingsRegisterInStampCommand : PlaceTableInStampCommand
{
    public PlaceWorkingDrawingsRegisterInStampCommand(ViewId sheetId, FamilyId stampId) : base(sheetId, stampId)
    {
    }
}
