using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.JointElementsSelectionProfile.Data;

/// <summary>
/// The remarks found while a joint elements selection profile was read for the editor, in the order
/// they were found.
/// </summary>
public sealed class JointElementsSelectionProfileIssues
{
	public JointElementsSelectionProfileIssues(ConstantList<string> messages)
	{
		Guard.ThrowIf.Argument.IsStructNotInitialized(messages.IsValid, nameof(messages));
		Messages = messages;
	}

	public ConstantList<string> Messages { get; }
}
