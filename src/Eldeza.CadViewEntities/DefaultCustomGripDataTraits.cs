using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewEntities;

/// <summary>
/// Дефолтные стили для разных состояний <see cref="DefaultCustomGripData"/>.
/// </summary>
public sealed class DefaultCustomGripDataTraits : IGripDataTraits
{
    /// <summary>
    /// Цвет контурной полосы грипа.
    /// </summary>
    private static readonly Color DefaultEdgeColor = new Color(125, 125, 125, ColorMode.ByColor);

    /// <summary>
    /// Цвет рисунка грипа.
    /// </summary>
    private static readonly Color DefaultShellColor = new Color(0, 127, 255, ColorMode.ByColor);

    /// <summary>
    /// Ширина линии рамки грипа.
    /// </summary>
    private static readonly LineWeight DefaultLineWeight = new LineWeight(LineWeightValue.ByDefault, LineWeightMode.ByLayer);

    /// <summary>
    /// .ctor
    /// </summary>
    private DefaultCustomGripDataTraits() { }

    /// <summary>
    /// Экземпляр класса.
    /// </summary>
    public static readonly DefaultCustomGripDataTraits Instance = new();

    /// <inheritdoc cref="Eldeza.CadViewEntities.IGripDataTraits.EdgeColor" />
    public Color EdgeColor => DefaultEdgeColor;

    /// <inheritdoc cref="Eldeza.CadViewEntities.IGripDataTraits.ShellColor" />
    public Color ShellColor => DefaultShellColor;

    /// <inheritdoc cref="Eldeza.CadViewEntities.IGripDataTraits.LineWeight" />
    public LineWeight LineWeight => DefaultLineWeight;
}
