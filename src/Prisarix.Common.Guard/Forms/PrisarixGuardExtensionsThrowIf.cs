namespace Prisarix.Guard.Extensions;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf"/>, под именем <c>Prisarix.Guard.Extensions.ThrowIf</c>.
/// </summary>
public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
{
}
