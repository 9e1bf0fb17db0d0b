/*
 * Registers each component with its interface interceptor proxies and decides per component
 * whether logging proxies are added. Logging is on only when the builder enabled it and the
 * component's assembly name is not in the exception list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Registers each registration with its interceptor proxies; logging proxies only when logging
/// interception is on and the component's assembly is not one of the exceptions.
/// </summary>
internal sealed class InterceptingRegistrator : RegistratorBase
{
    private readonly bool _isLoggingInterceptionEnabled;
    private readonly HashSet<string> _assemblyInterceptionExceptions;

    public InterceptingRegistrator(bool isLoggingInterceptionEnabled, IReadOnlyList<string> assemblyInterceptionExceptions)
    {
        Guard.ThrowIf.Argument.IsNull(assemblyInterceptionExceptions);

        _isLoggingInterceptionEnabled = isLoggingInterceptionEnabled;
        // Copying into a HashSet collapses duplicate names and makes each lookup constant time.
        // The default comparer is case-sensitive, so an exception must match the assembly name's
        // exact casing.
        _assemblyInterceptionExceptions = assemblyInterceptionExceptions.ToHashSet();
    }

    protected override IRegistrationBuilder Register(
        IRegistrationBuilderFactory registrationBuilderFactory,
        IRegistration registration)
    {
        Guard.ThrowIf.Argument.IsNull(registrationBuilderFactory);
        Guard.ThrowIf.Argument.IsNull(registration);

        // The cast throws unless the registration's builder implements the container's internal
        // builder view.
        var builder = (IRegistrationBuilderInternal)registration.Register(registrationBuilderFactory);
        var assemblyName = registration.ComponentType.Assembly.GetName().Name;
        // An assembly without a name cannot match an exception, so logging stays on for it.
        var enableLogging = _isLoggingInterceptionEnabled
                            && (assemblyName is null || !_assemblyInterceptionExceptions.Contains(assemblyName));

        return builder.EnableInterfaceInterceptors(enableLogging);
    }
}
