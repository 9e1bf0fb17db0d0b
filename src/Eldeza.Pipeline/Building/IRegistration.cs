namespace Eldeza.Pipeline.Building;

/// <summary>
/// A block registered in a pipeline builder; the pipeline keys the block's controller by it.
/// </summary>
public interface IRegistration
{
}
