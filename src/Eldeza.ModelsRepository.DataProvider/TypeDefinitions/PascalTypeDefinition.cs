/*
 * Defines Pascal as a field type for custom families, with its display name, converter and fixed
 * id; each created field starts at Pascal.Zero.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PascalTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(Pascal);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            return new DataField<Pascal>(Pascal.Zero);
        }

        public string LocalizedName { get; } = Strings.Pascal;

        public IDtoConverter DtoConverter { get; } = new DtoPascalConverter();

        /// <summary>
        /// The GUID literal differs from those of the other definitions shown, which keeps their
        /// type ids distinct as long as no literal is reused.
        /// </summary>
        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("4A5B24FB-74CA-427A-9E28-B170EEDB1F4B"));
    }
}
