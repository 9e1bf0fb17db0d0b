/*
 * Registers each type marked with CustomFunctionGeneratorAttribute per request under the
 * application lifetime tag, failing if any such type does not implement ICustomFunctionGenerator.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ExpressionEvaluator.CommonFunctions.Generators;

[CustomRegistrator]
internal sealed class CustomFunctionGeneratorRegistrator : ICustomRegistrator<IApplicationLifetimeTag>
{
    public IReadOnlyList<IRegistration<IApplicationLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        // A null provider is rejected before any type lookup happens.
        Guard.ThrowIf.Argument.IsNull(typesProvider);

        // ToList runs the whole query inside this call, so an unassignable type throws here rather
        // than later.
        return typesProvider.TypesWithAttribute<CustomFunctionGeneratorAttribute>()
            .ThrowIfNotAssignableTo<ICustomFunctionGenerator>()
            .Select(type => new PerRequestRegistration<IApplicationLifetimeTag>(type))
            .ToList();
    }
}
