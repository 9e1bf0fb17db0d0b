/*
 * Registers every type the types provider reports as marked with
 * BuiltInFunctionDescriptionAttribute, after checking that it is assignable to IBuiltInFunction.
 * Each type gets a per-request registration in the application lifetime scope, and the list is
 * built once here by ToList.
 */
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Guard;

namespace Eldeza.ExpressionEvaluator.Implementation;

[CustomRegistrator]
internal sealed class BuiltInFunctionDescriptionRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        ThrowIf.Argument.IsNull(typesProvider);
        return typesProvider.TypesWithAttribute<BuiltInFunctionDescriptionAttribute>()
            .ThrowIfNotAssignableTo<IBuiltInFunction>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type)).ToList();
    }
}
