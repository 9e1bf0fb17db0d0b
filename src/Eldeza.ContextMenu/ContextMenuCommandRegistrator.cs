/*
 * Turns every type carrying the context-menu command attribute into container registrations. For
 * each such type, the item type is read from its first IContextMenuCommandExecutor<> interface.
 * The private generic helper is then closed by reflection over the item, executor, descriptor and
 * lifetime types, and invoked. Its two registrations are collected into one list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.Attributes;
using Prisarix.Common.Guard;

namespace Eldeza.ContextMenu;

[CustomRegistrator]
internal sealed class ContextMenuCommandRegistrator : ICustomRegistrator<INamedLifetimeTag>
{
    /// <summary>
    /// Resolved once per type; if the helper cannot be found by name, type initialization fails.
    /// </summary>
    private static readonly MethodInfo GetRegistrationsMethod = typeof(ContextMenuCommandRegistrator).GetMethod(nameof(GetRegistrationsInternal), BindingFlags.Static | BindingFlags.NonPublic) ?? throw new NullReferenceException(nameof(GetRegistrationsMethod));

    public IReadOnlyList<IRegistration<INamedLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider, nameof(typesProvider));

        var registrations = new List<IRegistration<INamedLifetimeTag>>();
        foreach (var commandType in typesProvider.TypesWithAttribute<ContextMenuCommandAttribute>())
        {
            // ReSharper disable once PossibleNullReferenceException
            var iface = commandType.GetInterfaces()
                .FirstOrDefault(i => i.IsGenericType && (i.GetGenericTypeDefinition() == typeof(IContextMenuCommandExecutor<>)));
            Guard.ThrowIf.Variable.IsNull(iface, nameof(iface));
            // Only the first matching executor interface is used, so a type implementing it for
            // two item types is registered for one of them.
            var itemType = iface.GetGenericArguments().First();
            Guard.ThrowIf.Argument.IsNull(itemType, nameof(itemType));
            var attribute = commandType.GetCustomAttribute<ContextMenuCommandAttribute>();
            Guard.ThrowIf.Variable.IsNull(attribute, nameof(attribute));
            // MakeGenericMethod throws ArgumentException when the types break the helper's
            // constraints, for example a lifetime tag that is an ILifetimeTag but not an
            // INamedLifetimeTag, or a descriptor for another item type.
            var registrationsForCommand = GetRegistrationsMethod.MakeGenericMethod(itemType, commandType, attribute.DescriptorType, attribute.LifetimeTag).Invoke(null, null) as IEnumerable<IRegistration<INamedLifetimeTag>>;
            Guard.ThrowIf.Variable.IsNull(registrationsForCommand, nameof(registrations));
            registrations.AddRange(registrationsForCommand);
        }

        return registrations;
    }

    /// <summary>
    /// Because this is an iterator, its body, including descriptor creation, runs only when
    /// AddRange enumerates the result.
    /// </summary>
    private static IEnumerable<IRegistration<INamedLifetimeTag>> GetRegistrationsInternal<TItem, TExecutor, TDescriptor,TLifetime>()
        where TItem : class
        where TExecutor : IContextMenuCommandExecutor<TItem>
        where TDescriptor : class, IContextMenuCommandDescriptor<TItem>
        where TLifetime : class, INamedLifetimeTag
    {
        // One descriptor instance is made per command type and passed as a custom dependency, so
        // every ContextMenuCommand resolved from this registration shares it. A descriptor without
        // a public parameterless constructor makes this call throw.
        var descriptor = Activator.CreateInstance<TDescriptor>();
        Guard.ThrowIf.Variable.IsNull(descriptor, nameof(descriptor));
        yield return new Container.Registration.AsSelfPerRequestRegistration<TLifetime>(typeof(TExecutor));
        yield return new Container.Registration.RegistrationWithCustomDependencies<TLifetime>(typeof(ContextMenuCommand<TItem, TExecutor, TDescriptor>),new ICustomDependency[] { new Container.Registration.CustomDependency<TDescriptor>(descriptor) }, isDefault: false);
    }
}
