/*
 * Chooses the reference cloner for a reference, collection or dictionary field from the
 * FieldCloner type on its descriptor. The candidates are the cloners injected at construction. A
 * descriptor without a cloner type gets a shared empty cloner, and a cloner type with no matching
 * instance is an error.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Cloning.Implementation
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentReferenceClonerProvider : IConcurrentReferenceClonerProvider
    {
        private readonly IReadOnlyList<IConcurrentDataPropertyReferenceCloner> _referenceCloners;

        /// <summary>
        /// One shared instance, returned for every field whose descriptor names no cloner type.
        /// </summary>
        private readonly IConcurrentDataPropertyReferenceCloner _emptyCloner = new EmptyReferenceCloner<IReadOnlyRepositoryObject>();

        public ConcurrentReferenceClonerProvider(IReadOnlyList<IConcurrentDataPropertyReferenceCloner> referenceCloners)
        {
            ThrowIf.Argument.IsNull(referenceCloners, nameof(referenceCloners));

            _referenceCloners = referenceCloners;
        }

        public IConcurrentDataPropertyReferenceCloner GetReferenceCloner(IDataReferenceFieldDescriptor dataFieldDescriptor)
        {
            ThrowIf.Argument.IsNull(dataFieldDescriptor, nameof(dataFieldDescriptor));

            // The field id text is used only in the error message when no cloner matches.
            return GetCloner(
                dataFieldDescriptor.FieldCloner,
                dataFieldDescriptor.FieldId.ToString()
            );
        }

        public IConcurrentDataPropertyReferenceCloner GetReferenceCollectionCloner(
            IDataReferenceCollectionFieldDescriptor dataFieldDescriptor)
        {
            ThrowIf.Argument.IsNull(dataFieldDescriptor, nameof(dataFieldDescriptor));

            return GetCloner(
                dataFieldDescriptor.FieldCloner,
                dataFieldDescriptor.FieldId.ToString());
        }

        public IConcurrentDataPropertyReferenceCloner GetReferenceDictionaryCloner(
            IDataReferenceDictionaryFieldDescriptor dataFieldDescriptor)
        {
            ThrowIf.Argument.IsNull(dataFieldDescriptor, nameof(dataFieldDescriptor));

            return GetCloner(
                dataFieldDescriptor.FieldCloner,
                dataFieldDescriptor.FieldId.ToString());
        }

        private IConcurrentDataPropertyReferenceCloner GetCloner(Type? fieldCloner, string fieldIdName)
        {
            if (fieldCloner is null) {
                return _emptyCloner;
            }

            // Matching uses IsInstanceOfType, so a cloner whose type derives from FieldCloner, or
            // implements it, also qualifies. When several qualify, the first in the injected list
            // wins.
            var cloner = _referenceCloners.FirstOrDefault(c => fieldCloner.IsInstanceOfType(c));
            if (cloner is null) {
                // Throws instead of falling back to the empty cloner, so a declared but
                // unregistered cloner type surfaces at lookup.
                throw new InvalidOperationException($"Can't find cloner for reference field {fieldIdName} : {fieldCloner.FullName}");
            }

            return cloner;
        }
    }
}
