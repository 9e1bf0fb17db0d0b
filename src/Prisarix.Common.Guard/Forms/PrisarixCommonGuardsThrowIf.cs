namespace Prisarix.Common.Guards;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf"/>, под именем <c>Prisarix.Common.Guards.ThrowIf</c>.
/// </summary>
public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
{
}
