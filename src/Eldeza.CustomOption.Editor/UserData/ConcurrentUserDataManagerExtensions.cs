using Eldeza.Infrastructure.Model.UserData;
using Eldeza.CustomOption.Editor.ViewsSettings;

namespace Eldeza.CustomOption.Editor.UserData;

/// <summary>
/// Расширения класса <see cref="IConcurrentUserDataManager"/>.
/// </summary>
public static class ConcurrentUserDataManagerExtensions
{
    /// <summary>
    /// Возвращает следующие данные пользователя: <see cref="PropertyListEditorControlSettings"/>.
    /// </summary>
    /// <param name="userDataManager">Менеджер данных пользователя.</param>
    /// <returns>Данные пользователя.</returns>
    public static PropertyListEditorControlSettings? GetPropertyListEditorControlSettings(this IConcurrentUserDataManager userDataManager)
    {
        // Checked explicitly because an extension method can be called on a null receiver without
        // a NullReferenceException at the call site.
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));

        // Returns null when nothing has been stored under the key yet, so callers must supply
        // default layout settings.
        return userDataManager.Get<PropertyListEditorControlSettings>(UserDataParameterNames.PropertyListEditorControlSettingsKey);
    }

    /// <summary>
    /// Устанавливает следующие данные пользователя: <see cref="PropertyListEditorControlSettings"/>.
    /// </summary>
    /// <param name="userDataManager">Менеджер данных пользователя.</param>
    /// <param name="value">Данные пользователя.</param>
    public static void SetPropertyListEditorControlSettings(this IConcurrentUserDataManager userDataManager, PropertyListEditorControlSettings value)
    {
        Guard.ThrowIf.Argument.IsNull(userDataManager, nameof(userDataManager));
        // A null value is rejected; there is no way to clear saved settings through this method.
        Guard.ThrowIf.Argument.IsNull(value, nameof(value));

        // The same key as in the getter, so a saved layout is read back on the next Get call.
        userDataManager.Set(UserDataParameterNames.PropertyListEditorControlSettingsKey, value);
    }
}
