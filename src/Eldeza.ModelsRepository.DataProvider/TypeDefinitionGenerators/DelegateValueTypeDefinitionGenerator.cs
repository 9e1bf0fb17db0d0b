/*
 * Builds a delegated-value type definition from an existing item type definition. Only the item
 * definition's id and localized name are read: the new converter does not wrap the item converter,
 * and the default value comes from neither the item field nor the item converter.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators
{
    /// <inheritdoc />
    [TypeDefinitionGenerator]
    internal sealed class DelegateValueTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for delegated values
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("02B286E2-B2F6-4F20-AA3B-E744F33C3A28"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            // Each item definition passed in gives a derived id from this generator's fixed id and
            // that definition's own id.
            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The default value points at InstanceFieldId.Empty rather than at a real field, so a
            // new delegated value refers to no field until one is set.
            return new GenericTypeDefinition<DelegateValue<TItem>>(new DelegateValue<TItem>(InstanceFieldId.Empty), new DelegateValueDtoConverter<TItem>(), typeDefinitionId, Strings.DelegatedValueOf(typeDefinition.LocalizedName));
        }
    }
}
