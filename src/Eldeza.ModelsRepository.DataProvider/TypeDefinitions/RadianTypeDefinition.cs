/*
 * Defines Radian as a field type allowed in custom families, with a display name, its own
 * converter and a fixed type id; new fields start at Radian.Zero.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class RadianTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof (Radian);

        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // A new DataField is made per call around Radian.Zero, and its type argument matches
            // ValueType.
            return new DataField<Radian>(Radian.Zero);
        }

        public string LocalizedName { get; } = Strings.Radian;

        public IDtoConverter DtoConverter { get; } = new DtoRadianConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("FADEA6AE-31B4-44D8-A733-08E2958DD43E"));
    }
}
