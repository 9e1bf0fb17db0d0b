/*
 * Requires the type argument T of each IResolveReactor<T> that a registered component implements
 * to start with the interface prefix, whenever any registration depends on a type assignable to T.
 * Arguments of type object are ignored.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.RegistrationValidation;

namespace Eldeza.ConcurrentNameConventionValidation;

[RegistrationValidator]
// ReSharper disable once UnusedMember.Global
internal sealed class ResolveReactorConcurrencyValidator : IRegistrationValidator<INamedLifetimeTag>
{
    /// <inheritdoc />
    public void Validate(IRegistrationMap registrationMap)
    {
        Guard.ThrowIf.Argument.IsNull(registrationMap, nameof(registrationMap));

        // The query is lazy and runs inside the loop below. The same T is yielded once per
        // implementing component, so it may be checked more than once.
        var reactorResolveInterfaces = registrationMap
            .RegistrationInfos
            .Select(r => r.ComponentType)
            .SelectMany(t => t.GetInterfaces())
            .Where(t => t.IsGenericType && typeof(IResolveReactor<>).IsAssignableFrom(t.GetGenericTypeDefinition()))
            .Select(t => t.GetGenericArguments()[0])
            .Where(t => t != typeof(object));

        foreach (var i in reactorResolveInterfaces)
        {
            foreach (var dependency in registrationMap.RegistrationInfos.SelectMany(r => r.Dependencies))
            {
                // For example, if one component implements IResolveReactor<IFoo> and another
                // depends on IFoo, validation throws because IFoo lacks the IConcurrent prefix.
                if (i.IsAssignableFrom(dependency.Type))
                {
                    ThrowIfInterfaceNameIsInvalid(i);
                }
            }
        }
    }

    private static void ThrowIfInterfaceNameIsInvalid(Type @interface)
    {
        if (!@interface.Name.StartsWith(NameConventionConstants.InterfacePrefix, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Interface {@interface} is injected into other component and has {typeof(IResolveReactor<>)}, " +
                                                $"but interface name don't start with \"{NameConventionConstants.InterfacePrefix}\"");
        }
    }
}
