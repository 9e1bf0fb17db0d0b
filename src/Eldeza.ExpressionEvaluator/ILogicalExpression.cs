namespace Eldeza.ExpressionEvaluator
{
    /// <summary>
    /// The parsed form of an expression text, as the evaluator reports it; a function call is an
    /// <see cref="IFunction"/>.
    /// </summary>
    public interface ILogicalExpression
    {
    }
}
