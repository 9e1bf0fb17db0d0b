/*
 * Defines plain string as a custom-family field type, with a display name and a fixed id; new
 * fields start as an empty string rather than null.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class StringTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(string);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() => new DataField<string>(string.Empty);

        public string LocalizedName { get; } = Strings.String;

        /// <summary>
        /// String uses the generic default converter instead of a dedicated converter class like
        /// the other definitions.
        /// </summary>
        public IDtoConverter DtoConverter { get; } = new DtoDefaultConverter<string>();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("74F36758-293F-42BC-A22D-52BDBF9B2783"));
    }
}
