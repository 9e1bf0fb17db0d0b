/*
 * Describes NestedFamilyFieldIdInHierarchy to the data provider with a display name, a DTO
 * converter and a fixed id; unlike most definitions in this folder it is kept out of custom
 * families.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class NestedFamilyFieldIdentifierTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(NestedFamilyFieldIdInHierarchy);

        public bool CanUseInCustomFamilies => false;

        public IDataField CreateField()
        {
            // Every new field starts at the Empty value, wrapped in a DataField that is created
            // anew on each call.
            return new DataField<NestedFamilyFieldIdInHierarchy>(NestedFamilyFieldIdInHierarchy.Empty);
        }

        public string LocalizedName { get; } = Strings.NestedFamilyFieldIdentifier;

        public IDtoConverter DtoConverter { get; } = new DtoNestedFamilyFieldIdentifierConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("97A5F661-27C6-47CD-ABEA-E54095B5D1BA"));
    }
}
