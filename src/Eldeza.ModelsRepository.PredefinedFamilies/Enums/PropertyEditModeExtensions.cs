namespace Eldeza.ModelsRepository.PredefinedFamilies.Enums;

/// <summary>
/// Методы-расширения для <see cref="PropertyEditMode"/>.
/// </summary>
public static class PropertyEditModeExtensions
{
    /// <summary>
    /// Проверяет, отображается ли свойство в целом.
    /// </summary>
    public static bool IsVisible(this PropertyEditMode editMode)
    {
        // HasFlag is true when every bit of Visible is set, so combined modes that include Visible
        // count as visible.
        return editMode.HasFlag(PropertyEditMode.Visible);
    }

    /// <summary>
    /// Проверяет, скрыто ли свойство.
    /// </summary>
    public static bool IsHidden(this PropertyEditMode editMode)
    {
        // Hidden is the exact complement of IsVisible; there is no third state.
        return !editMode.IsVisible();
    }
}
