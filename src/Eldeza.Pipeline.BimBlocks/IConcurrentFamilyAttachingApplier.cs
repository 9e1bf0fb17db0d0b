using Eldeza.Functional;

namespace Eldeza.Pipeline.BimBlocks;

/// <summary>
/// Applies the attaching and detaching of families that the family attachers decided.
/// </summary>
public interface IConcurrentFamilyAttachingApplier : IConcurrentCalculationBlock<None, None>
{
}
