using System;
using Eldeza.ModelsRepository.BasicData.Constructions;

namespace Eldeza.Constructions.ClientCommands;

/// <summary>
/// The order in which constructions are listed to the user: by kind, then by name.
/// </summary>
internal static class ConstructionKindThenNameOrder
{
	/// <summary>
	/// Compares the kinds in their declared order, then the names as the user reads them.
	/// </summary>
	public static int Compare(ConstructionKind leftKind, string leftName, ConstructionKind rightKind, string rightName)
	{
		var byKind = leftKind.CompareTo(rightKind);
		return byKind != 0 ? byKind : string.Compare(leftName, rightName, StringComparison.CurrentCulture);
	}
}
