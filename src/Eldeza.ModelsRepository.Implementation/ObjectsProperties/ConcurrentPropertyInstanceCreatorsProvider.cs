/*
 * Builds, once in the constructor, a read-only map from the value type of each type definition in
 * the schema to a property-instance creator. Each creator comes from closing the generic
 * PropertyInstanceCreatorT over that value type and instantiating it by reflection, so callers
 * look up a creator by the field's Type.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System;

namespace Eldeza.ModelsRepository.Implementation.ObjectsProperties
{
    [InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
    internal sealed class ConcurrentPropertyInstanceCreatorsProvider : IConcurrentPropertyInstanceCreatorsProvider
    {
        public ConcurrentPropertyInstanceCreatorsProvider(IConcurrentTypeDefinitionSchema typeDefinitionSchema)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinitionSchema, nameof(typeDefinitionSchema));

            PropertyInstanceCreators = BuildPropertyCreators(typeDefinitionSchema.TypeDefinitions);
        }

        public ConstantDictionary<Type, IPropertyInstanceCreator> PropertyInstanceCreators { get; }

        /// <summary>
        /// A definition whose ValueType is int yields the entry int mapped to a new
        /// PropertyInstanceCreatorT&lt;int&gt;.
        /// </summary>
        private static ConstantDictionary<Type, IPropertyInstanceCreator> BuildPropertyCreators(Prisarix.Collections.WriteProtected.Constant.List.ConstantList<ITypeDefinition> typeDefinitions)
        {
            //Значение свойства может быть как value-типом, так и ссылочным
            return typeDefinitions.ToConstantDictionary(definition => definition.ValueType, definition => NewPropertyCreator(definition.ValueType));
        }

        private static IPropertyInstanceCreator NewPropertyCreator(Type fieldType)
        {
            // CreateInstance needs a parameterless constructor on the closed type, and the as-cast
            // gives null instead of throwing, which the guard below turns into an error.
            var copier = Activator.CreateInstance(MakeGenericPropertyCreator(fieldType)) as IPropertyInstanceCreator;
            Guard.ThrowIf.Variable.IsNull(copier, nameof(copier));

            return copier;
        }

        private static Type MakeGenericPropertyCreator(Type fieldType)
        {
            return typeof(PropertyInstanceCreatorT<>).MakeGenericType(fieldType);
        }
    }
}
