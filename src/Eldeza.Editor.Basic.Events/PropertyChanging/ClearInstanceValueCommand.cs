/*
 * Names a field and the families whose instance value for that field is to be cleared. Both inputs
 * are checked for null and kept as given.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed class ClearInstanceValueCommand : IRepositoryCommand<EmptyOutput>
{
    public ClearInstanceValueCommand(
        IReadOnlyList<FamilyId> familyIds,
        DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
        // The list reference is stored as it is, not copied, so any later change to a mutable list
        // behind it shows up in this command.
        FamilyIds = familyIds;
        FieldId = fieldId;
    }

    public string Name => Resources.Strings.ClearInstanceValueCommand;
    public IReadOnlyList<FamilyId> FamilyIds { get; }
    public DataValueFieldId FieldId { get; }
}
