/*
 * Hands out one InstanceFieldSetter<T> per value type, built through reflection and cached in a
 * concurrent dictionary for the lifetime of a project scope.
 */
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentInstanceFieldSettersAccessor : IConcurrentInstanceFieldSettersAccessor
    {
        private readonly ConcurrentDictionary<Type, IInstanceFieldSetter> _fieldSetters = new ConcurrentDictionary<Type, IInstanceFieldSetter>();

        public IInstanceFieldSetter GetSetter(Type valueType)
        {
            ThrowIf.Argument.IsNull(valueType, nameof(valueType));
            // NewSetter runs before GetOrAdd on every call. The dictionary keeps the first value
            // stored for a type, so all callers for that type receive the same setter and any
            // later instance is dropped.
            var setter = _fieldSetters.GetOrAdd(valueType, NewSetter(valueType));
            ThrowIf.Variable.IsNull(setter, nameof(setter));
            return setter;
        }

        private IInstanceFieldSetter NewSetter(Type fieldType)
        {
            var setter = Activator.CreateInstance(MakeGenericSetter(fieldType)) as IInstanceFieldSetter;
            ThrowIf.Variable.IsNull(setter, nameof(setter));
            return setter;
        }

        private Type MakeGenericSetter(Type fieldType)
        {
            return typeof(InstanceFieldSetter<>).MakeGenericType(fieldType);
        }
    }
}
