/*
 * Builds a constant-value type definition from an existing item type definition. It reuses that
 * definition's DTO converter inside a ConstantValueDtoConverter and combines this generator's
 * fixed id with the item definition's id. The item definition's default field value becomes the
 * starting constant.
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
    internal sealed class ConstantValueTypeDefinitionGenerator : ITypeDefinitionGenerator
    {
        /// <summary>
        /// TypeDefinitionId suffix for constant values
        /// </summary>
        private readonly TypeDefinitionId _baseTypeDefinitionId = new TypeDefinitionId(new Guid("D472A7D0-F31E-4DC3-A430-682CB6C54712"));

        /// <inheritdoc />
        public ITypeDefinition CreateTypeDefinition<TItem, TItemDto>(ITypeDefinition typeDefinition)
        {
            Guard.ThrowIf.Argument.IsNull(typeDefinition, nameof(typeDefinition));

            // The cast throws InvalidCastException unless the item definition's converter converts
            // between exactly TItem and TItemDto, so callers must pass type arguments that match
            // the definition.
            var converter = (IDtoConverter<TItem, TItemDto>)typeDefinition.DtoConverter;
            var typeDefinitionId = _baseTypeDefinitionId.Combine(typeDefinition.TypeDefinitionId);

            // The new field's value is cast to IDataField<TItem>, so the item definition's
            // CreateField must produce TItem. That typed value becomes the default constant.
            return new GenericTypeDefinition<ConstantValue<TItem>>(new ConstantValue<TItem>(((IDataField<TItem>)typeDefinition.CreateField()).GetTypedValue()), new ConstantValueDtoConverter<TItem, TItemDto>(converter), typeDefinitionId, Strings.ConstantValueOf(typeDefinition.LocalizedName));
        }
    }
}
