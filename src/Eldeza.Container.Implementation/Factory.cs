/*
 * Factory types for zero to five arguments, each resolving TReturn from the given lifetime through
 * Resolver and passing the arguments along unchanged. The lifetime is cast to
 * ILifetimeImplementation, so an ILifetime of any other kind throws InvalidCastException. Only the
 * lifetime is null-checked, never the arguments.
 */
namespace Eldeza.Container.Implementation;

internal sealed class Factory<TReturn>
    : IFactory<TReturn>
{
    /// <summary>
    /// Resolves anew on every call; nothing is cached in the factory.
    /// </summary>
    public TReturn Create(ILifetime lifetime)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        return Resolver.Resolve<TReturn>((ILifetimeImplementation)lifetime);
    }
}


internal sealed class Factory<TArgument, TReturn>
    : IFactory<TArgument, TReturn>
{
    public TReturn Create(ILifetime lifetime, TArgument argument)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        // IFactory<TArgument, TReturn> maps to Resolve<TReturn, TArgument>: Resolver takes the
        // return type first.
        return Resolver.Resolve<TReturn, TArgument>((ILifetimeImplementation)lifetime, argument);
    }
}


internal sealed class Factory<TArgument1, TArgument2, TReturn>
    : IFactory<TArgument1, TArgument2, TReturn>
{
    public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        // Same reordering as the one-argument factory: return type first, then the arguments in
        // their own order.
        return Resolver.Resolve<TReturn, TArgument1, TArgument2>((ILifetimeImplementation)lifetime, argument1, argument2);
    }
}


internal sealed class Factory<TArgument1, TArgument2, TArgument3, TReturn>
    : IFactory<TArgument1, TArgument2, TArgument3, TReturn>
{
    public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        return Resolver.Resolve<TReturn, TArgument1, TArgument2, TArgument3>((ILifetimeImplementation)lifetime, argument1, argument2, argument3);
    }
}


internal sealed class Factory<TArgument1, TArgument2, TArgument3, TArgument4, TReturn>
    : IFactory<TArgument1, TArgument2, TArgument3, TArgument4, TReturn>
{
    public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        return Resolver.Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4>((ILifetimeImplementation)lifetime, argument1, argument2, argument3, argument4);
    }
}


internal sealed class Factory<TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, TReturn>
    : IFactory<TArgument1, TArgument2, TArgument3, TArgument4, TArgument5, TReturn>
{
    public TReturn Create(ILifetime lifetime, TArgument1 argument1, TArgument2 argument2, TArgument3 argument3, TArgument4 argument4, TArgument5 argument5)
    {
        Guard.ThrowIf.Argument.IsNull(lifetime);

        return Resolver.Resolve<TReturn, TArgument1, TArgument2, TArgument3, TArgument4, TArgument5>((ILifetimeImplementation)lifetime, argument1, argument2, argument3, argument4, argument5);
    }
}
