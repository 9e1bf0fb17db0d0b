/*
 * Carries the unlock state of a field across a list of families for a repository command whose
 * output is EmptyOutput. The field and the list are checked for null.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.PropertyPage;

public sealed class PropertyUnlockChangedCommand : IRepositoryCommand<EmptyOutput>
{
    public PropertyUnlockChangedCommand(
        IReadOnlyList<FamilyId> familyIds,
        DataValueFieldId fieldId,
        bool unlockState)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
        FamilyIds = familyIds;
        FieldId = fieldId;
        // Since UnlockState is a bool, it needs no null check, and either value is accepted.
        UnlockState = unlockState;
    }

    public string Name => Resources.Strings.ChangeInstanceProperty;
    public IReadOnlyList<FamilyId> FamilyIds { get; }
    public DataValueFieldId FieldId { get; }
    public bool UnlockState { get; }
}
