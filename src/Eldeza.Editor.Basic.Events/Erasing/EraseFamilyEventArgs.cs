/*
 * Names a family to erase by its FamilyId within an erase batch.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.Erasing;

public sealed class EraseFamilyEventArgs : EraseEventArgs
{
    public EraseFamilyEventArgs(FamilyId familyId)
    {
        FamilyId = familyId;
    }

    public FamilyId FamilyId { get; }
}
