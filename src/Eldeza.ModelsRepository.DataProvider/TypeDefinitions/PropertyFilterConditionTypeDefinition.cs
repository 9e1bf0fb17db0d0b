/*
 * Describes PropertyFilterCondition as a custom-family field type whose DTO converter is passed in
 * rather than built here; it carries no TypeDefinition attribute and needs a constructor argument.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    internal sealed class PropertyFilterConditionTypeDefinition : ITypeDefinition
    {
        public string LocalizedName { get; } = Strings.PropertyFilterCondition;
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{6FCDBA7A-B4FC-48B1-9720-712153470B1E}"));

        public PropertyFilterConditionTypeDefinition(IDtoConverter converter)
        {
            // A null converter throws here, so DtoConverter is never null once construction
            // succeeds.
            ThrowIf.Argument.IsNull(converter, nameof(converter));
            DtoConverter = converter;
        }

        /// <summary>
        /// This single static value, an empty reference with no comparison operator, is the start
        /// value of every field created.
        /// </summary>
        private static readonly PropertyFilterCondition Empty = new PropertyFilterCondition(ReferenceValue.Empty,
            ComparisonOperator.NotSpecified);

        public Type ValueType => typeof(PropertyFilterCondition);

        public IDtoConverter DtoConverter { get; }
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<PropertyFilterCondition>(Empty);
        }
    }
}
