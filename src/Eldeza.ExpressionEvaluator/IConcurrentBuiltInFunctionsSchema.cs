/*
 * Exposes the available built-in functions as one constant list.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator
{
    public interface IConcurrentBuiltInFunctionsSchema
    {
        ConstantList<IBuiltInFunction> BuiltInFunctions { get; }
    }
}
