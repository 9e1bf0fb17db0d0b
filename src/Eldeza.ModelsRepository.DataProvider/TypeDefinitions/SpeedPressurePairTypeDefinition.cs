/*
 * Defines SpeedPressurePair as a field type allowed in custom families, with a display name, its
 * own DTO converter and a fixed type id.
 */
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class SpeedPressurePairTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SpeedPressurePair);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // The start value combines the defaults of its two parts, Speed.Default and
            // Pressure.Default, the same values that SpeedTypeDefinition and
            // PressureTypeDefinition give their new fields.
            return new DataField<SpeedPressurePair>(new SpeedPressurePair(Speed.Default, Pressure.Default));
        }

        public string LocalizedName { get; } = Strings.SpeedPressurePair;

        public IDtoConverter DtoConverter { get; } = new DtoSpeedPressurePairConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{6C90846F-B964-4F30-8A80-65298AFC768E}"));
    }
}
