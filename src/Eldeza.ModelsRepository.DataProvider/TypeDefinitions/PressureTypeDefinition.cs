/*
 * Defines Pressure as a custom-family field type with a display name, a dedicated converter and a
 * fixed id; each new field starts at Pressure.Default.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PressureTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Pressure);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // Each call wraps Pressure.Default in a fresh DataField whose type argument matches
            // ValueType.
            return new DataField<Pressure>(Pressure.Default);
        }

        public string LocalizedName { get; } = Strings.Pressure;

        public IDtoConverter DtoConverter { get; } = new DtoPressureConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{E2CFADB5-8142-4D58-9C51-A109D69C394F}"));
    }
}
