/*
 * Collects registrations made through the builder factory interface into RegistrationInfo records
 * keyed by type; Provide then turns them into a read-only RegistrationMap. Each register method
 * returns the stored record as the builder, so chained calls such as AsImplementedInterfaces set
 * flags on that record. Provide must run after those chained calls, because it reads the flags at
 * that moment to build the interface map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eldeza.Container;
using Eldeza.Core.Container;
using Eldeza.Core.Container.RegistrationValidation;
using Prisarix.Common.Guard;
using Prisarix.Extensions;

namespace Eldeza.Core.Container.Implementation.RegistrationValidation
{
    internal sealed class RegistrationMapAnalyzer : IRegistrationBuilderFactory
    {
        private readonly Dictionary<Type, RegistrationInfo> _registrationMap =
            new Dictionary<Type, RegistrationInfo>();

        IRegistrationBuilder IRegistrationBuilderFactory.RegisterType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            var info = new RegistrationInfo(type);
            // Dictionary.Add throws ArgumentException if this type already has a record, here and
            // in the two type-registering methods below.
            _registrationMap.Add(type, info);
            return info;
        }

        IRegistrationBuilder IRegistrationBuilderFactory.RegisterType<TType>() =>
            ((IRegistrationBuilderFactory)this).RegisterType(typeof(TType));

        IRegistrationBuilder IRegistrationBuilderFactory.RegisterGenericType(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            var info = new RegistrationInfo(type);
            _registrationMap.Add(type, info);
            return info;
        }

        IRegistrationBuilder IRegistrationBuilderFactory.RegisterTypeWithCustomDependencies(
            Type                 type,
            IReadOnlyCollection<ICustomDependency> dependencies)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            var info = new RegistrationInfo(type);
            _registrationMap.Add(type, info);
            return info;
        }

        IRegistrationBuilder IRegistrationBuilderFactory.RegisterInstance(object instance)
        {
            Guard.ThrowIf.Argument.IsNull(instance, nameof(instance));

            var type = instance.GetType();
            // Instances are keyed by their runtime type, and a second instance of that type reuses
            // the existing record instead of throwing.
            if (!_registrationMap.TryGetValue(type, out var info))
            {
                info = new RegistrationInfo(type);
                _registrationMap.Add(type, info);
            }

            return info;
        }

        internal IRegistrationMap Provide()
        {
            // ToDictionary builds new dictionaries, so types registered after Provide do not
            // appear in the returned map; the casts only widen to the read-only interfaces.
            var derivedTypesMap = GetDerivedTypesMap().ToDictionary(pair => pair.Key, pair => (IReadOnlyList<Type>)pair.Value);
            var registrationMap = _registrationMap.ToDictionary(pair => pair.Key, pair => (IRegistrationInfo)pair.Value);
            return new RegistrationMap(derivedTypesMap, registrationMap);
        }

        private IReadOnlyDictionary<Type, List<Type>> GetDerivedTypesMap()
        {
            var derivedTypesMap = new Dictionary<Type, List<Type>>();

            foreach (var pair in _registrationMap)
            {
                var type = pair.Key;
                var info = pair.Value;
                // Only flagged registrations contribute: Foo implementing IA and IB is added to
                // both lists, and a later flagged type implementing IA is appended after it.
                if (info.IsAsImplementedInterfaces)
                {
                    foreach (var implementedInterface in type.GetInterfaces())
                    {
                        if (!derivedTypesMap.TryGetValue(implementedInterface, out var types))
                        {
                            types = new List<Type>();
                            derivedTypesMap.Add(implementedInterface, types);
                        }

                        types.Add(type);
                    }
                }
            }

            return derivedTypesMap;
        }
    }
}
