/*
 * Creates and caches one InstanceValueSetter<T> per value type, built by reflection on first
 * request. Callers that hold only a Type and an object can then write typed instance values.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetInstanceValue;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentInstanceValueSetterProvider : IConcurrentInstanceValueSetterProvider
{
    #region IConcurrentInstanceValueSetterProvider Members

    public IInstanceValueSetter GetSetter(Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);

        // GetOrAdd may run the factory more than once when threads race on a new type. Only one
        // setter is stored, and every caller receives that one.
        return
            _setterByValueType.GetOrAdd(
                valueType,
                t =>
                {
                    // Example: valueType int yields a new InstanceValueSetter<int>, which is then
                    // reused for every later int request.
                    var setter = Activator.CreateInstance(typeof(InstanceValueSetter<>).MakeGenericType(t));
                    Guard.ThrowIf.Variable.IsNull(setter);

                    return (IInstanceValueSetter) setter;
                });
    }

    #endregion

    private readonly
        ConcurrentDictionary<Type, IInstanceValueSetter>
        _setterByValueType = new();
}
