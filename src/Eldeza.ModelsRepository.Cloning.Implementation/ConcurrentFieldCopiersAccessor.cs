/*
 * Copies one value field between two object reflections. A FieldCopierT is built through
 * reflection for each field CLR type and cached, and that copier is reused for every later field
 * of the same type within the application lifetime scope.
 */
using System.Collections.Concurrent;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentFieldCopiersAccessor : IConcurrentFieldCopiersAccessor
    {
        /// <summary>
        /// A plain dictionary guarded by _syncRoot, so each type's copier is created at most once.
        /// </summary>
        private readonly Dictionary<Type, IFieldCopier> _fieldCopiers = new Dictionary<Type, IFieldCopier>();
        private readonly object _syncRoot = new object();
        
        public void CopyValueField(
            IReadOnlyRepositoryObjectReflection source,
            IRepositoryObjectReflection destination,
            IDataValueFieldDescriptor fieldDescriptor)
        {
            ThrowIf.Argument.IsNull(fieldDescriptor, nameof(fieldDescriptor));
            ThrowIf.Argument.IsNull(destination, nameof(destination));
            ThrowIf.Argument.IsNull(source, nameof(source));
            
            IFieldCopier copier;
            // Only the lookup and insertion are inside the lock; the copy itself runs outside it,
            // so copies for different fields can run at the same time.
            lock (_syncRoot) {
                if (!_fieldCopiers.TryGetValue(fieldDescriptor.FieldType, out copier!)) {
                    copier = NewCopier(fieldDescriptor.FieldType);
                    _fieldCopiers[fieldDescriptor.FieldType] = copier;
                }
            }

            copier.CopyValueField(source, destination, fieldDescriptor.FieldId);
        }

        private static IFieldCopier NewCopier(Type fieldType)
        {
            // For example, a field of type int yields FieldCopierT<int>, built through its
            // parameterless constructor.
            var copier = Activator.CreateInstance(MakeGenericCopier(fieldType)) as IFieldCopier;
            ThrowIf.Variable.IsNull(copier, nameof(copier));
            return copier;
        }

        private static Type MakeGenericCopier(Type fieldType)
        {
            return typeof(FieldCopierT<>).MakeGenericType(fieldType);
        }
    }
}
