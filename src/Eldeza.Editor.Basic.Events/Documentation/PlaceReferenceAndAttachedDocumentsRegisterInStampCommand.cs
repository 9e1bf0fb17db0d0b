/*
 * Places the reference-and-attached-documents register in a stamp, telling the case apart by type
 * only.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class PlaceReferenceAndAttachedDocumentsRegisterInStampCommand : PlaceTableInStampCommand
{
    public PlaceReferenceAndAttachedDocumentsRegisterInStampCommand(ViewId sheetId, FamilyId stampId)
        : base(sheetId, stampId)
    {
    }
}
