namespace Prisarix.Common.Guard;

/// <summary>
/// Точка входа в проверки в форме <c>Guard.ThrowIf...</c> (через <c>using static</c> или псевдоним
/// <c>Guard = Prisarix.Common.Guard.Guard</c>).
/// </summary>
public static class Guard
{
    /// <summary>
    /// Те же проверки, что и <see cref="Prisarix.Common.Guard.ThrowIf"/>.
    /// </summary>
    public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
    {
    }
}
