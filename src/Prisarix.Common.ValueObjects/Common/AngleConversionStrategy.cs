namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Как привести угол к главному значению (<see cref="PrincipalAngle"/>).
/// </summary>
public enum AngleConversionStrategy
{
    /// <summary>
    /// Отбросить целые обороты: угол приводится к (-π, π].
    /// </summary>
    Trim,
}
