/*
 * Defines Speed as a custom-family field type with a display name, a dedicated converter and a
 * fixed id; each new field starts at Speed.Default.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class SpeedTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Speed);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<Speed>(Speed.Default);
        }

        /// <summary>
        /// The resource text is read once, when the instance is created, and that same string is
        /// returned afterwards.
        /// </summary>
        public string LocalizedName { get; } = Strings.Speed;

        public IDtoConverter DtoConverter { get; } = new DtoSpeedConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{279E009A-F35C-481D-9DB1-260B0AC76196}"));
    }
}
