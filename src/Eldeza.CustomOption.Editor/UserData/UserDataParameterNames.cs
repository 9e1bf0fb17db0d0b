namespace Eldeza.CustomOption.Editor.UserData;

/// <summary>
/// Названия параметров.
/// </summary>
static class UserDataParameterNames
{
    /// <summary>
    /// Ключ параметра <see cref="ConcurrentUserDataManagerExtensions.GetPropertyListEditorControlSettings"/> и <see cref="ConcurrentUserDataManagerExtensions.SetPropertyListEditorControlSettings"/>.
    /// </summary>
    public const string PropertyListEditorControlSettingsKey = "PropertyListEditorControlSettings";
}
