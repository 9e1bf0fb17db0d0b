using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DefaultFamilyParameters;

/// <summary>
/// Значения параметров выносок, которые получает новое семейство и которые читаются, пока вид не
/// задал своих. Размеры даны в единицах листа (мм).
/// </summary>
public static class DefaultLeaderParameters
{
    /// <summary>
    /// Высота текста выноски.
    /// </summary>
    public static Length TextHeight { get; } = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2.5));

    /// <summary>
    /// Отступ вокруг текста выноски.
    /// </summary>
    public static Distance IndentAroundText { get; } = Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(2));

    /// <summary>
    /// Длина элемента полки выноски.
    /// </summary>
    public static Length Length { get; } = Length.CreateOrThrow(ValueObjectsAccess.Meter.FromMillimeter(10));
}
