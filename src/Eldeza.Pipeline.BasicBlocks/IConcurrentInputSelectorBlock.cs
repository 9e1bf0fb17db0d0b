namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Gives for each input the output another block has for the input selected from it.
/// </summary>
public interface IConcurrentInputSelectorBlock<TInput, TSelectedInput, TOutput> : IConcurrentCalculationBlock<TInput, TOutput>
{
}
