/*
 * Exposes the available custom functions as one constant list.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator
{
    public interface IConcurrentCustomFunctionsSchema
    {
        ConstantList<ICustomFunction> CustomFunctions { get; }
    }
}
