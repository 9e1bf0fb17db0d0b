/*
 * Reports a repeat-along-axis outcome as a set of family id pairs plus an error message; success
 * means the set is non-empty.
 */
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.Editor.Basic.Events.TraceAxis;
public sealed class RepeatAlongAxisCommandResult
{
    public RepeatAlongAxisCommandResult(ConstantSet<RepeaterTraceFamilyIds> familyIds, string errorMessage)
    {
        // A default ConstantSet is rejected, but an empty initialized one is allowed and reads as
        // failure.
        Guard.ThrowIf.Argument.IsStructNotInitialized(familyIds.IsValid, nameof(familyIds));
        Guard.ThrowIf.Argument.IsNull(errorMessage);

        FamilyIds = familyIds;
        ErrorMessage = errorMessage;
    }

    public ConstantSet<RepeaterTraceFamilyIds> FamilyIds { get; }
    public string ErrorMessage { get; }

    public bool IsSuccessful => FamilyIds.Any();

    public sealed record RepeaterTraceFamilyIds(FamilyId RepeatAlongAxisParameters, FamilyId AxisId);
}
