/*
 * Checks the naming convention for components registered in named lifetime scopes. For each
 * registration, a type is skipped when it carries a specially marked attribute. Otherwise its
 * interfaces are cut down to those that have members and are outside a fixed exclusion set, and it
 * is let through when nothing is left or when it only subscribes to UI-thread events.
 * Single-instance components, and any component that already uses a prefixed interface or base
 * class, must then have the class name, the filtered interfaces and the base classes all start
 * with the prefixes in NameConventionConstants. The first violation throws
 * InvalidOperationException and stops validation.
 */
using System.ComponentModel;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.RegistrationValidation;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.ConcurrentNameConventionValidation;

[RegistrationValidator]
// ReSharper disable once UnusedMember.Global
internal sealed class ConcurrentComponentNameValidator : IRegistrationValidator<INamedLifetimeTag>
{

    /// <summary>
    /// Interfaces that never need the prefix. The constructed generic IResolveReactor&lt;T&gt;
    /// forms are removed separately in Validate, because this list only holds the non-generic one.
    /// </summary>
    private static readonly IReadOnlyList<Type> ExcludedInterfaces = new List<Type>
    {
        typeof(IResolveReactor),
        typeof(IDisposable),
        typeof(IAsyncDisposable),
        typeof(INotifyPropertyChanged),
        typeof(IDataErrorInfo)
    };

    /// <summary>
    /// Base classes that ThrowIfBaseTypeNameIsInvalid accepts even though their names lack the
    /// class prefix.
    /// </summary>
    private static readonly IReadOnlyList<Type> ExcludedBaseTypes = new List<Type>
    {
        typeof(BaseDisposable),
        typeof(BaseDisposableAsync)
    };

    /// <inheritdoc />
    public void Validate(IRegistrationMap registrationMap)
    {
        // Matches by type name on the attributes of the component's attributes. A component is
        // skipped when any attribute on it is itself marked with that meta-attribute.
        static bool Skip(Type type) =>
            type.GetCustomAttributes()
                .SelectMany(customAttribute => customAttribute.GetType().GetCustomAttributes())
                .Any(ak => ak.GetType().Name == "MeansNoConcurrentPrefixValidateAttribute");


        Guard.ThrowIf.Argument.IsNull(registrationMap, nameof(registrationMap));
        foreach (var r in registrationMap.RegistrationInfos)
        {
            var t = r.ComponentType;

            if (Skip(t))
            {
                continue;
            }

            // Except also drops duplicates. Interfaces with no members are discarded, so an empty
            // marker interface never needs the prefix.
            var interfaces = t.GetInterfaces().Except(ExcludedInterfaces).Where(@interface => !@interface.GetMembers().IsEmpty()).ToList();
            interfaces.RemoveAll(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IResolveReactor<>));

            // The component is exempt when no interfaces are left, or when every remaining
            // interface is a UI-thread event subscriber.
            if (interfaces.IsEmpty() || IsUIThreadSubscriber(interfaces))
            {
                continue;
            }

            bool isConcurrentInterface = t.GetInterfaces().Any(i => i.Name.StartsWith(NameConventionConstants.InterfacePrefix, StringComparison.Ordinal));

            bool isConcurrentClass = t.GetBaseTypes().Any(
                i => i.Name.StartsWith(NameConventionConstants.ClassPrefix, StringComparison.Ordinal));

            // A component that is not single instance is checked only when it already implements a
            // prefixed interface or derives from a prefixed class, so partial use of the
            // convention is caught. isConcurrentInterface looks at all interfaces, including the
            // excluded ones.
            if (!r.IsSingleInstance && !isConcurrentInterface && !isConcurrentClass)
            {
                continue;
            }

            ThrowIfClassNameIsInvalid(t);
            ThrowIfInterfaceNameIsInvalid(interfaces);
            ThrowIfBaseTypeNameIsInvalid(t);
        }
    }

    private static void ThrowIfClassNameIsInvalid(Type type)
    {
        if (!type.Name.StartsWith(NameConventionConstants.ClassPrefix, StringComparison.Ordinal))
        {
            throw new InvalidOperationException($"Class {type} registered as single instance, " +
                                                $"but class name don't start with \"{NameConventionConstants.ClassPrefix}\"");
        }
    }

    /// <summary>
    /// Returns true only when every interface is IConcurrentEventSubscriber&lt;,,,&gt; with
    /// IUIThreadRaiseExecutorStrategy as its fourth type argument. Any non-matching interface
    /// returns false at once, and an empty sequence returns false because res is never set.
    /// </summary>
    private static bool IsUIThreadSubscriber(IEnumerable<Type> interfaces)
    {
        bool res = false;
        foreach (var type in interfaces)
        {
            if (!type.IsGenericType)
            {
                return false;
            }
            if (type.GetGenericTypeDefinition() != typeof(IConcurrentEventSubscriber<,,,>))
            {
                return false;
            }

            if (type.GetGenericArguments()[3] != typeof(IUIThreadRaiseExecutorStrategy))
            {
                return false;
            }

            res = true;
        }

        return res;
    }

    private static void ThrowIfInterfaceNameIsInvalid(IEnumerable<Type> interfaces)
    {
        foreach (var i in interfaces)
        {
            if (!i.Name.StartsWith(NameConventionConstants.InterfacePrefix, StringComparison.Ordinal))
            {
                throw new InvalidOperationException($"Interface {i} registered as single instance, " +
                                                    $"but interface name don't start with \"{NameConventionConstants.InterfacePrefix}\"");
            }
        }
    }

    private static void ThrowIfBaseTypeNameIsInvalid(Type type)
    {
        // Walks every ancestor except object and the excluded disposable bases. The message names
        // the offending ancestor, not the registered component.
        foreach (var i in type.GetBaseTypes().Except(ExcludedBaseTypes))
        {
            if (!i.Name.StartsWith(NameConventionConstants.ClassPrefix, StringComparison.Ordinal))
            {
                throw new InvalidOperationException($"Base class {i} registered as single instance, " +
                                                    $"but class name don't start with \"{NameConventionConstants.ClassPrefix}\"");
            }
        }
    }

}
