namespace Eldeza.Geometry.Axes;

/// <summary>
/// Тип элемента <see cref="JointElement"/>.
/// </summary>
public enum JointElementType : int
{
    /// <summary>
    /// Перекход
    /// </summary>
    Reducer = 0,

    /// <summary>
    /// Отвод (колено)
    /// </summary>
    Elbow,

    /// <summary>
    /// Крестовина
    /// </summary>
    Cross,

    /// <summary>
    /// Тройник
    /// </summary>
    Tee
}
