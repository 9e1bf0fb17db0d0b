/*
 * Enforces the reverse rule for components registered in isolated lifetime scopes: no registered
 * class, none of its interfaces and none of its base classes may start with the concurrent
 * prefixes. There are no exclusions, attribute opt-outs or single-instance conditions here, so
 * every interface counts, including framework ones. The class is checked first, then its
 * interfaces, then its base classes, and the first match throws InvalidOperationException.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.RegistrationValidation;

namespace Eldeza.ConcurrentNameConventionValidation;

[RegistrationValidator]
// ReSharper disable once UnusedMember.Global
internal sealed class IsolatedComponentNameValidator : IRegistrationValidator<IIsolatedLifetimeTag>
{
    /// <inheritdoc />
    public void Validate(IRegistrationMap registrationMap)
    {
        Guard.ThrowIf.Argument.IsNull(registrationMap, nameof(registrationMap));
        foreach (var r in registrationMap.RegistrationInfos)
        {
            var t = r.ComponentType;
            ThrowIfClassNameIsInvalid(t);
            // GetInterfaces also returns interfaces inherited through base classes and other
            // interfaces, so an inherited prefixed interface is rejected too.
            foreach (var @interface in t.GetInterfaces())
            {
                ThrowIfInterfaceNameIsInvalid(@interface);
            }

            foreach (var baseType in t.GetBaseTypes())
            {
                ThrowIfBaseTypeNameIsInvalid(baseType);
            }
        }
    }

    private static void ThrowIfInterfaceNameIsInvalid(Type @interface)
    {
        if (@interface.Name.StartsWith(NameConventionConstants.InterfacePrefix, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Interface {@interface} registered in isolated lifetime scope, " +
                                                $"but interface name start with \"{NameConventionConstants.InterfacePrefix}\"");
        }
    }

    private static void ThrowIfBaseTypeNameIsInvalid(Type baseType)
    {
        if (baseType.Name.StartsWith(NameConventionConstants.ClassPrefix, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Base class {baseType} registered in isolated lifetime scope, " +
                                                $"but class name start with \"{NameConventionConstants.ClassPrefix}\"");
        }
    }

    private static void ThrowIfClassNameIsInvalid(Type type)
    {
        // The ordinal comparison is case-sensitive, so a class named concurrentCache passes.
        if (type.Name.StartsWith(NameConventionConstants.ClassPrefix, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Class {type} registered in isolated lifetime scope, " +
                                                $"but class name start with \"{NameConventionConstants.ClassPrefix}\"");
        }
    }
}
