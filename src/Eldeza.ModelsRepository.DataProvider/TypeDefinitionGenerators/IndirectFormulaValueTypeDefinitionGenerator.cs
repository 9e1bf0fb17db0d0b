/*
 * Builds an indirect-formula type definition for an existing item type definition. From the item
 * definition it reads only the id, combined with this generator's fixed id, and the localized
 * name. The item converter and default field are not consulted, so TItemDto plays no part here.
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
    internal sealed class IndirectFormulaValueTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for indirect formula values
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("4B6ED6BE-C40D-4159-BFEC-9AA26CC7E078"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The default value starts with an empty IndirectInstanceFieldId list and an empty
            // string.
            return new GenericTypeDefinition<IndirectFormulaValue<TItem>>(new IndirectFormulaValue<TItem>(ConstantList<IndirectInstanceFieldId>.Empty, string.Empty), new IndirectFormulaValueDtoConverter<TItem>(), typeDefinitionId, Strings.IndirectFormulaValueOf(typeDefinition.LocalizedName));
        }
    }
}
