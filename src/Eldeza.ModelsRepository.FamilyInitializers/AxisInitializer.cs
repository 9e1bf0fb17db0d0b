namespace Eldeza.ModelsRepository.FamilyInitializers;

using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;
using Guard;

/// <summary>
/// Представляет инициализатор семейства осей.
/// </summary>
[PredefinedFamilyInitializer]
public sealed class AxisInitializer : IPredefinedFamilyInitializer<IAxis>
{
    /// <summary>
    /// Значение по умолчанию параметра "Тип интерполяции трассы оси".
    /// </summary>
    private const TraceSegmentInterpolation DefaultTraceSegmentInterpolation = TraceSegmentInterpolation.Linear;

    /// <summary>
    /// Точки интерполяции трассы оси по умолчанию.
    /// </summary>
    private static readonly IReadOnlyList<Position3D> DefaultInterpolationPoints =
        new[]
        {
            Position3D.Zero,
            new Position3D(Meter.Zero, Meter.Zero, ValueObjectsAccess.Meter.FromMillimeter(1000))
        };

    /// <summary>
    /// Осуществляет инициализацию прототипа для вставки нового семейства.
    /// </summary>
    /// <param name="familyInitializer">Прототип семейства.</param>
    public void Initialize(IFamilyFacadePropertiesSetter<IAxis> familyInitializer)
    {
        // Checked before any property is set, so a null setter fails without leaving a partial
        // prototype.
        ThrowIf.Argument.IsNull(familyInitializer, nameof(familyInitializer));

        // Gives a new axis a straight 1 m vertical trace from the origin to 1000 mm along Z.
        // ToList() builds a fresh list on every call, so a later change to one family's points
        // never reaches the shared static array or other families.
        familyInitializer
            .SetProperty(axis => axis.TraceSegmentInterpolation, DefaultTraceSegmentInterpolation)
            .SetProperty(axis => axis.InterpolationPoints, DefaultInterpolationPoints.ToList());
    }

    /// <summary>
    /// Возвращает тип ModelsFramework-фасада, представляющего экземпляры семейства.
    /// </summary>
    public Type FacadeType => typeof(IAxis);
}
