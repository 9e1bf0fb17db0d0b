/*
 * Carries a new value for a field across a list of families for a repository command whose output
 * is EmptyOutput. All three inputs are checked for null.
 */
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;

namespace Eldeza.Editor.Basic.Events.PropertyPage;

public sealed class PropertyValuesChangedCommand : IRepositoryCommand<EmptyOutput>
{
    public PropertyValuesChangedCommand(
        IReadOnlyList<FamilyId> familyIds,
        DataValueFieldId fieldId,
        object newValue)
    {
        // A null value is rejected, so this command cannot express an empty value.
        // ClearInstanceValueCommand carries the same families and field with no value.
        Guard.ThrowIf.Argument.IsNull(newValue, nameof(newValue));
        Guard.ThrowIf.Argument.IsNull(fieldId, nameof(fieldId));
        Guard.ThrowIf.Argument.IsNull(familyIds, nameof(familyIds));
        FamilyIds = familyIds;
        FieldId = fieldId;
        NewValue = newValue;
    }

    public string Name => Resources.Strings.ChangeInstanceProperty;
    public IReadOnlyList<FamilyId> FamilyIds { get; }
    public DataValueFieldId FieldId { get; }
    public object NewValue { get; }
}
