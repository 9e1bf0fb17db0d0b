using Eldeza.CommonValueObjects;
using Eldeza.HVAC.ValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    /// <summary>
    /// Kind pairing a speed with a color.
    /// </summary>
    [TypeDefinition]
    internal sealed class SpeedColorPairTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SpeedColorPair);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // The Color type is written in full to select the Eldeza.CommonValueObjects type; a
            // plain Color name would be ambiguous under these usings. The color takes its
            // parameterless value.
            return new DataField<SpeedColorPair>(new SpeedColorPair(Speed.Default, new Eldeza.CommonValueObjects.Color()));
        }

        public string LocalizedName { get; } = Strings.SpeedColorPair;

        public IDtoConverter DtoConverter { get; } = new DtoSpeedColorPairConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("74942990-CB22-46B9-BE42-60B86EF2A5E7"));
    }
}
