namespace Eldeza.ExpressionEvaluator
{
    /// <summary>
    /// A logical expression whose root is no function call.
    /// </summary>
    public interface IUsualExpression : ILogicalExpression
    {
    }
}
