namespace Eldeza.CustomOption.Editor.ViewsSettings;

/// <summary>
/// The layout of the property list editor, kept in the user's data under
/// <see cref="UserData.UserDataParameterNames.PropertyListEditorControlSettingsKey"/>.
/// </summary>
public sealed class PropertyListEditorControlSettings
{
}
