/*
 * Defines PositiveScalar as a custom-family field type with a display name, converter and fixed
 * id; new fields start at the value 1.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class PositiveScalarTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(PositiveScalar);
        public bool CanUseInCustomFamilies => true;

        /// <summary>
        /// Unlike the definitions that start at Zero, this one builds its start value from the
        /// literal 1 through CreateOrThrow, so if the factory rejected that literal, every
        /// CreateField call would throw instead of returning a field.
        /// </summary>
        public IDataField CreateField() => new DataField<PositiveScalar>(ValueObjectsAccess.PositiveScalar.CreateOrThrow(1));

        public string LocalizedName { get; } = Strings.PositiveScalar;

        public IDtoConverter DtoConverter { get; } = new DtoPositiveScalarConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("77DD1F1A-D9DC-4B9F-A5BA-E3A4683F4856"));
    }
}
