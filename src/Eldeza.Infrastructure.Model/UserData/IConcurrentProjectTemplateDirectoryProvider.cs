namespace Eldeza.Infrastructure.Model.UserData;

/// <summary>
/// Provides the folder of the project templates.
/// </summary>
public interface IConcurrentProjectTemplateDirectoryProvider
{
    /// <summary>
    /// The folder the user chose, else the default one; empty when neither exists.
    /// </summary>
    string GetProjectTemplateDirectory();
}
