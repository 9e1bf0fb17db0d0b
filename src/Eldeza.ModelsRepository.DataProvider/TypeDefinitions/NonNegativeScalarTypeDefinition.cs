/*
 * Defines NonNegativeScalar as a field type for custom families, with a display name, DTO
 * converter and fixed id; each created field starts at NonNegativeScalar.Zero.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.InternationalSystemOfUnits;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class NonNegativeScalarTypeDefinition : ITypeDefinition
    {
        public Type ValueType => typeof(NonNegativeScalar);
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField() => new DataField<NonNegativeScalar>(NonNegativeScalar.Zero);

        public string LocalizedName { get; } = Strings.NonNegativeScalar;

        /// <summary>
        /// The initializer builds the converter once per definition instance and returns that same
        /// object on every read, unlike an expression-bodied property, which would build one per
        /// read.
        /// </summary>
        public IDtoConverter DtoConverter { get; } = new DtoNonNegativeScalarConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("74E1BCFF-2673-45AC-84BA-B03F490B4984"));
    }
}
