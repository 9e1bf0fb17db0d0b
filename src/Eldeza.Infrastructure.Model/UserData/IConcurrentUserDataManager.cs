namespace Eldeza.Infrastructure.Model.UserData;

/// <summary>
/// Reads and writes the user's settings by parameter name, from any thread.
/// </summary>
public interface IConcurrentUserDataManager
{
    T Get<T>(string parameterName);

    /// <summary>
    /// Stores the value; an equal value (by the comparer, or Equals without one) is not written again.
    /// </summary>
    void Set<T>(string parameterName, T value, IEqualityComparer<T>? equalityComparer = null);
}
