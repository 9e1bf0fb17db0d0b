namespace Eldeza.ExpressionEvaluator
{
    /// <summary>
    /// Non-generic view of the custom functions, so functions of different signatures can be held in
    /// one list; the generic forms hold the Evaluate method.
    /// </summary>
    public interface ICustomFunction : IDocumentableFunction
    {
    }
}
