/*
 * Serves the custom entity types from a single constant dictionary keyed by entity type, together
 * with each type's list of menu handler types. EntityInheritorTypes is that dictionary's key set,
 * and GetEntityMenuHandlers indexes the same dictionary, so any key taken from
 * EntityInheritorTypes always finds an entry.
 */
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;
using System.Collections.Generic;

namespace Eldeza.CadPlatform.Implementation.CadObjectInheritors
{
    internal sealed class
        ConcurrentCadDbEntityInheritorsProvider : IConcurrentCadDbEntityInheritorsProvider
    {
        private readonly ConstantDictionary<Type, IReadOnlyList<Type>> _entityInheritorTypes;

        internal ConcurrentCadDbEntityInheritorsProvider(
            ConstantDictionary<Type, IReadOnlyList<Type>> entityInheritorTypes)
        {
            Guard.ThrowIf.Argument.IsStructNotInitialized(entityInheritorTypes.IsValid, nameof(entityInheritorTypes));

            _entityInheritorTypes = entityInheritorTypes;
        }

        public IEnumerable<Type> EntityInheritorTypes => _entityInheritorTypes.Keys;

        public IReadOnlyList<Type> GetEntityMenuHandlers(Type entityType)
        {
            Guard.ThrowIf.Argument.IsNull(entityType, nameof(entityType));

            return _entityInheritorTypes[entityType];
        }
    }
}
