/*
 * Creates repository objects of a descriptor's implementation type through a compiled constructor
 * delegate rather than reflection on every call. The first request for a given ImplType finds a
 * suitable three-parameter constructor, builds an expression tree that casts the id, connection
 * and descriptor to that constructor's parameter types, and compiles it. The delegate is cached
 * per type for as long as this instance lives. The cache holds Lazy wrappers, so concurrent first
 * requests for one type share a single compilation.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using System.Collections.Concurrent;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Eldeza.ModelsRepository.Objects.Implementation;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
sealed class ConcurrentModelObjectCreator : IConcurrentModelObjectCreator
{
    #region IConcurrentModelObjectCreator Members

    public IRepositoryObject NewModelObject(IRepositoryConnectionDataAccess connection, IDataDescriptor dataDescriptor, InstanceId id)
    {
        Guard.ThrowIf.Argument.IsNull(connection);
        Guard.ThrowIf.Argument.IsNull(dataDescriptor);

        // GetOrAdd may run its factory more than once under contention, but only the Lazy that is
        // stored gets its Value read, so Compile runs once per type. With the default Lazy mode,
        // an exception from Compile is cached and rethrown for later calls with that type.
        return _dictionary.GetOrAdd(dataDescriptor.ImplType, type => new(() => Compile(type)))
            .Value(id, connection, dataDescriptor);
    }

    #endregion

    private readonly ConcurrentDictionary<Type, Lazy<Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject>>> _dictionary = new();

    private static Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject> Compile(Type type)
    {
        // Only public instance constructors are searched, and the first match wins. Each parameter
        // must be InstanceId, the connection interface or the descriptor interface, or a type
        // derived from it, and in that order.
        var constructorInfo = type.GetConstructors()
            .Select(constructor => new { constructor, parameters = constructor.GetParameters() })
            .Where(f => f.parameters.Length == 3)
            .Where(f => typeof(InstanceId).IsAssignableFrom(f.parameters[0].ParameterType))
            .Where(f => typeof(IRepositoryConnectionDataAccess).IsAssignableFrom(f.parameters[1].ParameterType))
            .Where(f => typeof(IDataDescriptor).IsAssignableFrom(f.parameters[2].ParameterType))
            .Select(f => f.constructor)
            .FirstOrDefault();

        // Throws with the type's full name when no constructor matches.
        Guard.ThrowIf.Variable.IsNull(constructorInfo, $"constructorInfo for {type.FullName}");

        var constructorArguments = constructorInfo.GetParameters();

        var id = Expression.Parameter(typeof(InstanceId));
        var connection = Expression.Parameter(typeof(IRepositoryConnectionDataAccess));
        var dataType = Expression.Parameter(typeof(IDataDescriptor));

        // The casts let a constructor declare narrower parameter types. A call whose argument is
        // not of that narrower type throws InvalidCastException when the delegate runs.
        var lambdaBody = Expression.New(constructorInfo, new Expression[] {
            Expression.Convert(id, constructorArguments[0].ParameterType),
            Expression.Convert(connection, constructorArguments[1].ParameterType),
            Expression.Convert(dataType, constructorArguments[2].ParameterType)
        });

        return Expression.Lambda<Func<InstanceId, IRepositoryConnectionDataAccess, IDataDescriptor, IRepositoryObject>>
            (lambdaBody, id, connection, dataType).Compile();
    }
}
