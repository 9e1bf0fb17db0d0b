/*
 * Defines the electrical Power type as a field type for custom families, with a display name,
 * converter and fixed id; new fields start at Power.Default.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Electricity;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PowerTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Power);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<Power>(Power.Default);
        }

        /// <summary>
        /// The resource string is read once, when the definition is created, and the same text is
        /// then returned on every read.
        /// </summary>
        public string LocalizedName { get; } = Strings.Power;

        public IDtoConverter DtoConverter { get; } = new DtoPowerConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{1A31E9F4-1954-4365-BA74-FC263A617487}"));
    }
}
