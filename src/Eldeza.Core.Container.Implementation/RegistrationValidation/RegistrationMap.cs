/*
 * Holds the read-only result of registration analysis: the list of all registration records, a
 * caller-supplied map from a type to a list of types, and lookup of a record by type.
 */
using Eldeza.Container;
using Eldeza.Core.Container.RegistrationValidation;
using Prisarix.Common.Guard;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Eldeza.Core.Container.Implementation.RegistrationValidation
{
    internal sealed class RegistrationMap : IRegistrationMap
    {
        private readonly IReadOnlyDictionary<Type, IRegistrationInfo> _registrationMap;

        internal RegistrationMap(
            IReadOnlyDictionary<Type, IReadOnlyList<Type>> derivedTypesMap,
            IReadOnlyDictionary<Type, IRegistrationInfo> registrationMap)
        {
            Guard.ThrowIf.Argument.IsNull(derivedTypesMap, nameof(derivedTypesMap));
            Guard.ThrowIf.Argument.IsNull(registrationMap, nameof(registrationMap));

            // The values are copied into a new list once, while the dictionary itself is kept by
            // reference for lookups.
            RegistrationInfos = registrationMap.Values.ToList();
            DerivedTypesMap = derivedTypesMap;
            _registrationMap = registrationMap;
        }

        public IReadOnlyList<IRegistrationInfo> RegistrationInfos { get; }

        public IReadOnlyDictionary<Type, IReadOnlyList<Type>> DerivedTypesMap { get; }

        public bool TryGetRegistrationFor(
            Type type,
            [MaybeNullWhen(false)] out IRegistrationInfo registrationInfo)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            // Matches only an exact key of the supplied dictionary; no base-type or interface
            // matching is done here.
            return _registrationMap.TryGetValue(type, out registrationInfo);
        }
    }
}
