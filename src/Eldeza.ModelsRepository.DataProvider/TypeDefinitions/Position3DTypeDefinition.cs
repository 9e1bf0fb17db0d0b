/*
 * Defines Position3D as a field type allowed in custom families, with a display name, its own DTO
 * converter and a fixed type id.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class Position3DTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Position3D);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // Fields start at Position3D.Zero; a fresh DataField is returned per call, and its
            // type argument mirrors ValueType.
            return new DataField<Position3D>(Position3D.Zero);
        }

        public string LocalizedName { get; } = Strings.Position3D;

        public IDtoConverter DtoConverter { get; } = new DtoPosition3DConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("E7619792-3994-48D4-91DD-BA364036B168"));
    }
}
