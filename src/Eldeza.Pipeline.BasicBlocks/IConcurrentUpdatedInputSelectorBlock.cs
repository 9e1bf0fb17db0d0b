namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Gives for each input the output another block has for the input selected from it, read through
/// a taggable dependency.
/// </summary>
public interface IConcurrentUpdatedInputSelectorBlock<TInput, TSelectedInput, TOutput> : IConcurrentCalculationBlock<TInput, TOutput>
{
}
