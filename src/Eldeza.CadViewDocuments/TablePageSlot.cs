using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// The page origin is derived from the flow origin, so the same slot can be placed wherever the
/// page flow reaches.
/// </summary>
public abstract record TablePageSlot(Distance MaxHeight) {
    /// <summary>
    /// Фрейм страницы не должен быть выше этой высоты
    /// </summary>
    public Distance MaxHeight { get; init; } = MaxHeight;
    /// <summary>
    /// Положение левого нижнего угла фрейма
    /// </summary>
    /// <param name="flowOrigin">Левый верхний угол страницы в порядке потока страниц</param>
    public abstract Position2D PageOriginAt(Position2D flowOrigin);
}
