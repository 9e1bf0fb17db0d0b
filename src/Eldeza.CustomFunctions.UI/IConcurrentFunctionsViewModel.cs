/*
 * Supplies the function records a functions window displays.
 */
namespace Eldeza.CustomFunctions.UI;

public interface IConcurrentFunctionsViewModel
{
	IReadOnlyList<FunctionInfo> Functions { get; }
}
