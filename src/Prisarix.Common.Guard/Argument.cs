namespace Prisarix.Common.Guard;

/// <summary>
/// То же, что <see cref="ThrowIf.Argument"/>, для кода, который с <c>using Prisarix.Common.Guard;</c>
/// пишет <c>Argument...</c> без <c>ThrowIf</c>.
/// </summary>
public abstract class Argument : ThrowIf.Argument
{
}
