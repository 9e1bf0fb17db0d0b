namespace Prisarix.Common.Guard.ParameterCheck;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf"/>, под именем <c>Prisarix.Common.Guard.ParameterCheck.ThrowIf</c>.
/// </summary>
public abstract class ThrowIf : global::Prisarix.Common.Guard.ThrowIf
{
}
