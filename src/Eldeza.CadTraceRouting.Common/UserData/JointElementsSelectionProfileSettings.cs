using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.CadTraceRouting.Common.UserData;

/// <summary>
///     The joint elements selection profile a trace routing command was last left with in a project.
/// </summary>
public sealed class JointElementsSelectionProfileSettings
{
	/// <summary>
	///     Gets the id of the selected profile; null when none was stored.
	/// </summary>
	public ProductId? ProfileId { get; init; }
}
