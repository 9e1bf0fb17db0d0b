namespace Eldeza.Collaboration.Merge.Data.Conflicts.ProductCyclicDependency;

/// <summary>
/// Команды управления обходом в дереве.
/// </summary>
public enum ProductsCycleTraverseControlFlowStatement
{
	/// <summary>
	/// Прервать.
	/// </summary>
	Break,
	/// <summary>
	/// Прервать текущую итерацию и продолжить цикл.
	/// </summary>
	Continue
}
