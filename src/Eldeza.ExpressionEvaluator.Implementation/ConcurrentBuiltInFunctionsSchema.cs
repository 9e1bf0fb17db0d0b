using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ExpressionEvaluator.Implementation;

/// <summary>
/// One instance per application scope: the built-in functions that BuiltInFunctionDescriptionRegistrator
/// registered, in one list.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentBuiltInFunctionsSchema : IConcurrentBuiltInFunctionsSchema
{
    public ConcurrentBuiltInFunctionsSchema(IReadOnlyList<IBuiltInFunction> builtInFunctions)
    {
        Guard.ThrowIf.Argument.IsNull(builtInFunctions, nameof(builtInFunctions));
        BuiltInFunctions = ConstantList.CreateBuilder(builtInFunctions).MoveToConstant();
    }

    public ConstantList<IBuiltInFunction> BuiltInFunctions { get; }
}
