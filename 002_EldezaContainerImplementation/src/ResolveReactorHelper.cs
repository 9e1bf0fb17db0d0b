using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Lets the resolve reactors of the resolving scope see a component: every IResolveReactor&lt;T&gt;
/// registered for the component's type, a base type or one of its interfaces is told before the
/// instance is created and again once it exists. Reactors themselves are not observed.
/// </summary>
internal static class ResolveReactorHelper
{
    private static readonly ConcurrentDictionary<Type, IReadOnlyList<Type>> ReactorCollectionTypes = new();

    public static void AddResolveHandler<TLimit, TActivatorData, TRegistrationStyle>(
        this IRegistrationBuilder<TLimit, TActivatorData, TRegistrationStyle> builder,
        Type componentType)
    {
        Guard.ThrowIf.Argument.IsNull(builder);
        Guard.ThrowIf.Argument.IsNull(componentType);

        if (IsReactor(componentType))
        {
            return;
        }

        builder.OnPreparing(args =>
        {
            var context = new ComponentContext(args.Context);
            foreach (var reactor in GetReactors(args.Context, componentType))
            {
                Invoke(reactor, nameof(IResolveReactor<object>.OnPreparing), context, componentType);
            }
        });

        builder.OnActivating(args =>
        {
            var reactors = GetReactors(args.Context, componentType);
            if (reactors.Count == 0)
            {
                return;
            }

            var context = new ComponentContext(args.Context);
            ILifetime lifetime = ComponentResolutionContext.CurrentThreadContext.ResolvingLifetime;
            foreach (var reactor in reactors)
            {
                Invoke(reactor, nameof(IResolveReactor<object>.OnResolving), context, lifetime, args.Instance!);
            }
        });
    }

    private static bool IsReactor(Type componentType) =>
        componentType.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IResolveReactor<>));

    /// <summary>
    /// The reactors for the component type and everything it can be assigned to; a reactor found
    /// through several of those types is told once.
    /// </summary>
    private static IReadOnlyList<(Type ReactorInterface, object Reactor)> GetReactors(Autofac.IComponentContext context, Type componentType)
    {
        var reactors = new List<(Type, object)>();
        var seen = new HashSet<object>(ReferenceEqualityComparer.Instance);
        foreach (var collectionType in ReactorCollectionTypes.GetOrAdd(componentType, GetReactorCollectionTypes))
        {
            var reactorInterface = collectionType.GetGenericArguments()[0];
            foreach (var reactor in (IEnumerable)context.Resolve(collectionType))
            {
                if (seen.Add(reactor))
                {
                    reactors.Add((reactorInterface, reactor));
                }
            }
        }

        return reactors;
    }

    private static IReadOnlyList<Type> GetReactorCollectionTypes(Type componentType)
    {
        var observedTypes = new List<Type>();
        for (var type = componentType; type is not null; type = type.BaseType)
        {
            observedTypes.Add(type);
        }

        observedTypes.AddRange(componentType.GetInterfaces());

        return observedTypes
            .Where(t => !t.ContainsGenericParameters)
            .Select(t => typeof(IEnumerable<>).MakeGenericType(typeof(IResolveReactor<>).MakeGenericType(t)))
            .ToList();
    }

    private static void Invoke((Type ReactorInterface, object Reactor) reactor, string methodName, params object[] arguments)
    {
        var method = reactor.ReactorInterface.GetMethod(methodName)
                     ?? throw new MissingMethodException(reactor.ReactorInterface.FullName, methodName);
        try
        {
            method.Invoke(reactor.Reactor, arguments);
        }
        catch (TargetInvocationException exception) when (exception.InnerException is not null)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
        }
    }
}
