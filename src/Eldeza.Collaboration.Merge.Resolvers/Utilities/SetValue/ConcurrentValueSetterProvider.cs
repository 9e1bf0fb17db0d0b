/*
 * Hands out a cached ValueSetter<T> for each value type, creating it by reflection the first time
 * a type is requested. The cache lasts as long as this provider instance.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetValue;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentValueSetterProvider : IConcurrentValueSetterProvider
{
    #region IConcurrentValueSetterProvider Members

    public IValueSetter GetSetter(Type valueType)
    {
        Guard.ThrowIf.Argument.IsNull(valueType);

        return
            _setterByValueType.GetOrAdd(
                valueType,
                t =>
                {
                    // Example: a request for string builds ValueSetter<string>, and a later
                    // request for string returns that same object.
                    var setter = Activator.CreateInstance(typeof(ValueSetter<>).MakeGenericType(t));
                    Guard.ThrowIf.Variable.IsNull(setter);

                    return (IValueSetter) setter;
                });
    }

    #endregion

    private readonly
        ConcurrentDictionary<Type, IValueSetter>
        _setterByValueType = new();
}
