namespace Eldeza.CadViewDocuments.Stamps;

/// <summary>
/// Угол листа, к которому привязана таблица штампа.
/// </summary>
public enum StampTableAnchorCorner
{
    /// <summary>
    /// Нижний левый угол.
    /// </summary>
    BottomLeft,

    /// <summary>
    /// Нижний правый угол.
    /// </summary>
    BottomRight,

    /// <summary>
    /// Верхний правый угол.
    /// </summary>
    TopRight
}
