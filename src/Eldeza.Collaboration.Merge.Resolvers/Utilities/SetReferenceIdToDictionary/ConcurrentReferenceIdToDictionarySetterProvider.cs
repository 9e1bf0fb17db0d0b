/*
 * Caches one ReferenceIdToDictionarySetter<TKey> per dictionary key type, created by reflection on
 * first request and shared by all later calls with that key type. This lets dictionary reference
 * fields be written with keys held as plain objects.
 */
using System;
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;

namespace Eldeza.Collaboration.Merge.Resolvers.Utilities.SetReferenceIdToDictionary;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentReferenceIdToDictionarySetterProvider : IConcurrentReferenceIdToDictionarySetterProvider
{
    #region IConcurrentReferenceIdToDictionarySetterProvider Members

    public IReferenceIdToDictionarySetter GetSetter(Type keyType)
    {
        Guard.ThrowIf.Argument.IsNull(keyType);

        // Concurrent first requests for one key type may each build a setter, but GetOrAdd keeps
        // and returns only one.
        return
            _setterByKeyType.GetOrAdd(
                keyType,
                t =>
                {
                    // Example: keyType string produces ReferenceIdToDictionarySetter<string>.
                    var setter =
                        Activator.CreateInstance(
                            typeof(ReferenceIdToDictionarySetter<>).MakeGenericType(t));

                    Guard.ThrowIf.Variable.IsNull(setter);

                    return (IReferenceIdToDictionarySetter) setter;
                });
    }

    #endregion

    private readonly
        ConcurrentDictionary<Type, IReferenceIdToDictionarySetter>
        _setterByKeyType = new();
}
