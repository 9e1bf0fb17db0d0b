namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// The name under which the parameter value of a placeholder index is read in a formula.
/// </summary>
internal interface IConcurrentPropertyNameProvider
{
    string GetPropertyName(int index);
}
