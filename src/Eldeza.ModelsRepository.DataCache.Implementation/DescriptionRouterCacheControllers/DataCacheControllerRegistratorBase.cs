/*
 * Builds container registrations for each type marked with TAttribute: a singleton for the type
 * itself and one singleton wrapper per closed controller interface the type implements. Subclasses
 * supply the attribute, the open generic controller interface and the open generic wrapper.
 */
using Eldeza.Container;
using Eldeza.Container.Registration;
using Eldeza.Core.Container;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.ModelsRepository.DataCache.Implementation.DescriptionRouterCacheControllers;

internal abstract class DataCacheControllerRegistratorBase<TAttribute> : ICustomRegistrator<IProjectLifetimeTag>
        where TAttribute : Attribute
{
    public IReadOnlyList<IRegistration<IProjectLifetimeTag>> GetRegistrations(IEldezaTypesProvider typesProvider)
    {
        Guard.ThrowIf.Argument.IsNull(typesProvider);
        var items = new List<IRegistration<IProjectLifetimeTag>>();
        foreach (var type in typesProvider.TypesWithAttribute<TAttribute>())
        {
            items.Add(new SingletonRegistration<IProjectLifetimeTag>(type, true));
            // Keeps only closed forms of the open interface. For example, a type implementing
            // IConcurrentViewCacheController<A, B> adds a registration for
            // ConcurrentViewDataCacheControllerWrapper<A, B>.
            foreach (var @interface in type.GetInterfaces().Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == DataCacheControllerInterface))
            {
                var arguments = @interface.GetGenericArguments();
                // MakeGenericType throws ArgumentException if the arguments break the wrapper's
                // constraints, such as a value type for TCacheData.
                var cacheController = DataCacheControllerType.MakeGenericType(arguments);
                items.Add(new SingletonRegistration<IProjectLifetimeTag>(cacheController, true));
            }
        }
        return items;
    }

    protected abstract Type DataCacheControllerInterface { get; }
    protected abstract Type DataCacheControllerType { get; }
}
