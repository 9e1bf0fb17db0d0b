/*
 * Defines the electrical Resistance type as a field type for custom families, with a display name,
 * dedicated converter and fixed id; new fields start at Resistance.Default.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class ResistanceTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Resistance);

        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// Expression-bodied but still a method, so each call creates a new DataField around the
        /// default value.
        /// </summary>
        public IDataField CreateField() => new DataField<Resistance>(Resistance.Default);

        public string LocalizedName { get; } = Strings.Resistance;

        public IDtoConverter DtoConverter { get; } = new DtoResistanceConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{D8786A54-E1B9-4d02-AE50-D12A75BA7487}"));
    }
}
