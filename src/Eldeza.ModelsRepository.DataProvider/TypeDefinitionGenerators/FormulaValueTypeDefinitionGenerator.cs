/*
 * Builds a formula-value type definition for an existing item type definition. Only that
 * definition's id and localized name are read, so any TItemDto is accepted. The id is combined
 * from this generator's fixed id and the item id.
 */
using System;
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypeDefinitions;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitionGenerators
{
    /// <inheritdoc />
    [TypeDefinitionGenerator]
    internal sealed class FormulaValueTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for formula values
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("8C37CFA0-B732-4CB9-B1A7-2F06AF5BCAB9"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The default formula starts with an empty InstanceFieldId list and an empty string.
            return new GenericTypeDefinition<FormulaValue<TItem>>(new FormulaValue<TItem>(ConstantList<InstanceFieldId>.Empty, string.Empty), new FormulaValueDtoConverter<TItem>(), typeDefinitionId, Strings.FormulaValueOf(typeDefinition.LocalizedName));
        }
    }
}
