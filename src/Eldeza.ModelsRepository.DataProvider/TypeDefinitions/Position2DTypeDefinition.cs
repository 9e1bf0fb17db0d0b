/*
 * Defines Position2D as a custom-family field type, pairing it with a display name, a dedicated
 * DTO converter and a fixed type id.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class Position2DTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Position2D);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // Each call wraps Position2D.Zero in a new DataField; the generic argument matches
            // ValueType, so the two must be changed together.
            return new DataField<Position2D>(Position2D.Zero);
        }

        public string LocalizedName { get; } = Strings.Position2D;

        public IDtoConverter DtoConverter { get; } = new DtoPosition2DConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("8A042F55-456E-4C2D-8EBB-06C7C21E7222"));
    }
}
