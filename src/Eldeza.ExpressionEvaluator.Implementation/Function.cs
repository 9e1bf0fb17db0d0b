/*
 * Holds a function identifier that must be non-null; an empty string is accepted.
 */
namespace Eldeza.ExpressionEvaluator.Implementation;

internal sealed class Function : IFunction
{
    public Function(string identifier)
    {
        Guard.ThrowIf.Argument.IsNull(identifier, nameof(identifier));

        Identifier = identifier;
    }

    /// <inheritdoc />
    public string Identifier { get; }
}
