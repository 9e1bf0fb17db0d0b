namespace Eldeza.Pipeline.BasicBlocks;

/// <summary>
/// Projects for each input the output of another block.
/// </summary>
public interface IConcurrentSelectBlock<TInput, TSourceOutput, TSelectedOutput> : IConcurrentCalculationBlock<TInput, TSelectedOutput>
{
}
