namespace Prisarix.Common.Guard;

/// <summary>
/// То же, что <see cref="ThrowIf.Invariant"/>, для кода, который с <c>using Prisarix.Common.Guard;</c>
/// пишет <c>Invariant...</c> без <c>ThrowIf</c>.
/// </summary>
public abstract class Invariant : ThrowIf.Invariant
{
}
