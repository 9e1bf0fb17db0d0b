/*
 * Defines RepositoryObjectId as a custom-family field type with a display name, DTO converter and
 * fixed id; each new field starts with an id built from empty model and object parts.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class RepositoryObjectIdTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(RepositoryObjectId);

        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// Each call builds a new RepositoryObjectId from new ModelId and ModelObjectId instances,
        /// so no two fields share one start value object.
        /// </summary>
        public IDataField CreateField()
        {
            return new DataField<RepositoryObjectId>(new RepositoryObjectId(new ModelId(Guid.Empty), new ModelObjectId(Guid.Empty)));
        }

        public string LocalizedName { get; } = Strings.RepositoryObjectId;

        public IDtoConverter DtoConverter { get; } = new DtoRepositoryObjectIdConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{C47BBF79-BBBE-4735-92BB-8A0ED955B679}"));
    }
}
