using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DefaultFamilyParameters;

/// <summary>
/// Значения параметров видов чертежа, которые получает новое семейство и которые читаются, пока вид
/// не задал своих. Размеры обозначений даны в единицах листа (мм), масштаб документа переводит их в
/// единицы чертежа.
/// </summary>
public static class DefaultViewParameters
{
    /// <summary>
    /// Масштаб документа (1:100).
    /// </summary>
    public static PositiveScalar DocumentScale { get; } = ValueObjectsAccess.PositiveScalar.CreateOrThrow(100);

    /// <summary>
    /// Масштаб вида в единицах чертежа на метр модели.
    /// </summary>
    public static PositiveScalar DwgScale { get; } = ValueObjectsAccess.PositiveScalar.CreateOrThrow(1);

    /// <summary>
    /// Радиус круга отметки уровня.
    /// </summary>
    public static Length CircleLevelRadius { get; } = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2));

    /// <summary>
    /// Высота надписи отметки уровня.
    /// </summary>
    public static Length LabelLevelHeight { get; } = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2.5));

    /// <summary>
    /// Длина стрелки выноски.
    /// </summary>
    public static Length LeaderArrowLength { get; } = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(3));
}
