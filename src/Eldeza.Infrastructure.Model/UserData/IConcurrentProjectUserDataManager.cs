namespace Eldeza.Infrastructure.Model.UserData;

/// <summary>
/// Reads and writes the user's settings of the open project, from any thread.
/// </summary>
public interface IConcurrentProjectUserDataManager
{
    /// <summary>
    /// The value stored for the open project; default when none is.
    /// </summary>
    T? GetProjectData<T>(string parameterName);

    /// <summary>
    /// Stores the value for the open project.
    /// </summary>
    void SetProjectData<T>(string parameterName, T value);
}
