/*
 * Resolves components from a lifetime's Autofac scope. Every overload first opens a correction
 * scope naming that lifetime as the thread's resolving lifetime, then resolves. The typed
 * overloads turn each argument into a TypedParameter and share ResolveWith.
 */
using Autofac;
using Autofac.Core;

namespace Eldeza.Container.Implementation;

/// <summary>
/// Resolves components in a lifetime: while resolving, that lifetime is the thread's resolving
/// lifetime, so the components land in it (or in the lifetime their tag names).
/// </summary>
internal static class Resolver
{
    public static object Resolve(ILifetimeImplementation lifetime, ResolveRequest request)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        // The using declaration disposes the correction scope when the method returns or throws.
        // The thread's previous resolving lifetime therefore comes back even after a failed
        // resolve.
        using var _ = ComponentResolutionContext.CurrentThreadContext.BeginCorrectionScope(lifetime);
        return lifetime.Scope.ResolveComponent(request);
    }

    public static TReturn Resolve<TReturn>(ILifetimeImplementation lifetime)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime);
    }

    public static TReturn Resolve<TReturn, TArgument>(ILifetimeImplementation lifetime, TArgument argument)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime, Typed(argument));
    }

    public static TReturn Resolve<TReturn, TArgument1, TArgument2>(ILifetimeImplementation lifetime, TArgument1 argument1, TArgument2 argument2)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime, Typed(argument1), Typed(argument2));
    }

    public static TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3>(ILifetimeImplementation lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime, Typed(argument1), Typed(argument2), Typed(argument3));
    }

    public static TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4>(ILifetimeImplementation lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime, Typed(argument1), Typed(argument2), Typed(argument3), Typed(argument4));
    }

    public static TReturn Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>(ILifetimeImplementation lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
        where TReturn : notnull
    {
        return ResolveWith<TReturn>(lifetime, Typed(argument1), Typed(argument2), Typed(argument3), Typed(argument4), Typed(argument5));
    }

    /// <summary>
    /// The parameter is keyed by the generic argument type, not by the value's runtime type. For
    /// example, a derived object passed with TArgument set to its base type matches a constructor
    /// parameter of the base type. A null argument is still typed this way.
    /// </summary>
    private static TypedParameter Typed<TArgument>(TArgument argument) => new(typeof(TArgument), argument);

    /// <summary>
    /// Resolve&lt;TReturn&gt; reaches this method with an empty parameters array, so the component
    /// is then resolved with no extra arguments.
    /// </summary>
    private static TReturn ResolveWith<TReturn>(ILifetimeImplementation lifetime, params Parameter[] parameters)
        where TReturn : notnull
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);
        using var _ = ComponentResolutionContext.CurrentThreadContext.BeginCorrectionScope(lifetime);
        return lifetime.Scope.Resolve<TReturn>(parameters);
    }
}
