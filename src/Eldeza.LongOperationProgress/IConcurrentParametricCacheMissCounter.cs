namespace Eldeza.LongOperationProgress;

/// <summary>
/// Counts the parametric parts that had to be restored because no block of the project's parametric cache held them.
/// </summary>
public interface IConcurrentParametricCacheMissCounter
{
    /// <summary>
    /// Counts one more cache miss.
    /// </summary>
    void Increment();
}
