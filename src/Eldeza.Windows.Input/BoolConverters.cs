namespace Eldeza.Windows.Input;

/// <summary>
/// Shared converters of <see langword="bool"/> values for XAML bindings.
/// </summary>
public static class BoolConverters
{
    /// <summary>
    /// Negates a nullable <see langword="bool"/> both ways.
    /// </summary>
    public static InverseBooleanConverter Not { get; } = new InverseBooleanConverter();
}
