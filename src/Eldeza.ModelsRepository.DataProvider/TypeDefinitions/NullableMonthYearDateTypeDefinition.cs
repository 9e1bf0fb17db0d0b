/*
 * Defines a nullable MonthYearDate field type through NullableWrapperOfStruct, keeping ValueType
 * and the field's generic argument on the wrapper type; such fields may be used in custom
 * families.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class NullableMonthYearDateTypeDefinition : ITypeDefinition
    {
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // Each new field starts with a wrapper built by its parameterless constructor.
            return new DataField<NullableWrapperOfStruct<MonthYearDate>>(new NullableWrapperOfStruct<MonthYearDate>());
        }

        public Type ValueType { get; } = typeof(NullableWrapperOfStruct<MonthYearDate>);

        public string LocalizedName { get; } = Strings.NullableMonthYearDate;

        /// <summary>
        /// The second type argument stays DateTime, as in the nullable DateTime definition, while
        /// the wrapped value is handled by DtoMonthYearDateConverter instead of the default
        /// converter.
        /// </summary>
        public IDtoConverter DtoConverter { get; } =
            new DtoNullableWrapperOfStructConverter<MonthYearDate, DateTime>(new DtoMonthYearDateConverter());

        public TypeDefinitionId TypeDefinitionId { get; } =  new TypeDefinitionId(new Guid("6657EC87-B09C-46EF-9FD0-B03A20A1D3E8"));
    }
}
