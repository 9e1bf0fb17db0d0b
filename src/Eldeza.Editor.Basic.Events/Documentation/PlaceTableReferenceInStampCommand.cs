/*
 * Places, in a stamp, a table taken from another view, adding SourceViewId to the base's sheet and
 * stamp ids.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Documentation;

public sealed class PlaceTableReferenceInStampCommand : PlaceTableInStampCommand
{
    public PlaceTableReferenceInStampCommand(ViewId sheetId, FamilyId stampId, ViewId sourceViewId)
        : base(sheetId, stampId)
    {
        SourceViewId = sourceViewId;
    }

    public ViewId SourceViewId { get; }
}
