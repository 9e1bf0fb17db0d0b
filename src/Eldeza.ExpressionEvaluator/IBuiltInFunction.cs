namespace Eldeza.ExpressionEvaluator
{
    /// <summary>
    /// Non-generic view of the evaluator's built-in functions, so they can be held in one list and
    /// documented beside the custom functions.
    /// </summary>
    public interface IBuiltInFunction : IDocumentableFunction
    {
    }
}
