namespace Prisarix.Common.CodeConventions.Guard.ThrowIf;

/// <summary>
/// То же, что <see cref="global::Prisarix.Common.Guard.ThrowIf.Argument"/>, для кода с
/// <c>using Prisarix.Common.CodeConventions.Guard.ThrowIf;</c>.
/// </summary>
public abstract class Argument : global::Prisarix.Common.Guard.ThrowIf.Argument
{
}
