namespace Prisarix.Guard.ArgumentException;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf"/>, под именем <c>Prisarix.Guard.ArgumentException.ThrowIf</c>.
/// </summary>
public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
{
}
