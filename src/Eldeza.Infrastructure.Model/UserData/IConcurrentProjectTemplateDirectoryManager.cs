namespace Eldeza.Infrastructure.Model.UserData;

/// <summary>
/// Provides and sets the folder of the project templates.
/// </summary>
public interface IConcurrentProjectTemplateDirectoryManager : IConcurrentProjectTemplateDirectoryProvider
{
    void SetProjectTemplateDirectory(string templateDirectory);

    void SetDefaultProjectTemplateDirectory();
}
