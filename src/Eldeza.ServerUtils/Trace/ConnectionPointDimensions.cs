using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// Размеры контрольной точки.
/// </summary>
public readonly record struct ConnectionPointDimensions
{
    /// <summary>
    /// Инициализирует новый экземпляр типа <see cref="ConnectionPointDimensions" />.
    /// </summary>
    /// <param name="Width">Ширина контрольной точки (вдоль X).</param>
    /// <param name="Height">Высота контрольной точки (вдоль Y).</param>
    public ConnectionPointDimensions(Length Width, Length Height)
    {
        (this.Width, this.Height) = (Width, Height);
    }

    /// <summary>
    /// Equality is by value, so two dimensions match whenever both Width and Height are equal.
    /// </summary>
    public Length Width { get; init; }

    public Length Height { get; init; }

    public void Deconstruct(out Length Width, out Length Height)
    {
        (Width, Height) = (this.Width, this.Height);
    }
}
