/*
 * Defines PrincipalAngle as a field type allowed in custom families, with its display name, DTO
 * converter and fixed type id; fields start at PrincipalAngle.Default.
 */
using Prisarix.Common.ValueObjects.Common;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PrincipalAngleTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(PrincipalAngle);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<PrincipalAngle>(PrincipalAngle.Default);
        }

        public string LocalizedName { get; } = Strings.PrincipalAngle;

        /// <summary>
        /// Built once by the initializer, so every read of DtoConverter on one definition returns
        /// the same converter object.
        /// </summary>
        public IDtoConverter DtoConverter { get; } = new DtoPrincipalAngleConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("1A9E350C-1631-4ddd-A2C0-BB994DB8829B"));
    }
}
