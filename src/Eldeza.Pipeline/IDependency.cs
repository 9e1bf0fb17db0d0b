namespace Eldeza.Pipeline;

/// <summary>
/// A dependency one block declared on another; the pipeline keys the dependency's controller by it.
/// </summary>
public interface IDependency
{
}
