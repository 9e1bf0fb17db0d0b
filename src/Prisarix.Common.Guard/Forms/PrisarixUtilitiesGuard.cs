namespace Prisarix.Utilities;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.Guard"/>, под именем <c>Prisarix.Utilities.Guard</c>.
/// </summary>
public static class Guard
{
    /// <summary>
    /// Те же проверки, что и <see cref="global::Prisarix.Common.Guard.ThrowIf"/>.
    /// </summary>
    public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
    {
    }
}
