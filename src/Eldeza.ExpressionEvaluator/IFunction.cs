/*
 * Logical expression node that is identified by a string Identifier.
 */
namespace Eldeza.ExpressionEvaluator
{
    public interface IFunction : ILogicalExpression
    {
        string Identifier { get; }
    }
}
