/*
 * Registers MultilineString as a field type usable in custom families, pairing it with a display
 * name, its own DTO converter and a fixed type id.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class MultilineStringTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(MultilineString);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// New fields wrap an empty string, not null, so a fresh field already holds a
        /// MultilineString instance.
        /// </summary>
        public IDataField CreateField() => new DataField<MultilineString>(new MultilineString(string.Empty));

        public string LocalizedName { get; } = Strings.Multiline;

        public IDtoConverter DtoConverter { get; } = new DtoMultilineStringConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new(new Guid("248C1E3B-19CD-4c8f-B8B5-E1AD84C492FC"));
    }
}
