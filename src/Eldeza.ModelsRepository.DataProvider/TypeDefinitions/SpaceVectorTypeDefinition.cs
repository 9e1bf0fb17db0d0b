/*
 * Defines SpaceVector as a custom-family field type, pairing it with a display name, its own DTO
 * converter and a fixed type id.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class SpaceVectorTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(SpaceVector);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // New fields start at SpaceVector.Zero, each wrapped in its own DataField whose type
            // argument matches ValueType.
            return new DataField<SpaceVector>(SpaceVector.Zero);
        }

        public string LocalizedName { get; } = Strings.SpaceVector;

        public IDtoConverter DtoConverter { get; } = new DtoSpaceVectorConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("E585BE60-872F-4a20-816E-69E62EE4133D"));
    }
}
