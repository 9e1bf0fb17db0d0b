using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// Builds the state type a formula is compiled against: a property per parameter value, a method
/// per custom function and the conversion method.
/// </summary>
internal interface IConcurrentTypeBuilder
{
    Type GenerateType(
        ExpressionEvaluationContext evaluationContext,
        ReadOnlyList<ICustomFunction> customFunctions,
        ValueTypeConvertersCollection convertersCollection,
        string customConversionMethodName,
        out Func<ExpressionEvaluationContext, object> creator);
}
