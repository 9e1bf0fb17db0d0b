namespace Prisarix.Common.Guard;

/// <summary>
/// То же, что <see cref="ThrowIf.Variable"/>, для кода, который с <c>using Prisarix.Common.Guard;</c>
/// пишет <c>Variable...</c> без <c>ThrowIf</c>.
/// </summary>
public abstract class Variable : ThrowIf.Variable
{
    private Variable()
    {
    }
}
