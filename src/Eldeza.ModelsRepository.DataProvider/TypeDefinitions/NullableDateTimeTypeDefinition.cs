/*
 * Defines a nullable DateTime field type by wrapping DateTime in NullableWrapperOfStruct, so
 * ValueType, the field's generic argument and the converter all name the wrapper rather than
 * DateTime itself; such fields may be used in custom families.
 */
using Eldeza.CommonValueObjects;
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class NullableDateTimeTypeDefinition : ITypeDefinition
    {
        public bool CanUseInCustomFamilies => true;

        public IDataField CreateField()
        {
            // The wrapper's parameterless constructor gives each new field its start value.
            return new DataField<NullableWrapperOfStruct<DateTime>>(new NullableWrapperOfStruct<DateTime>());
        }

        public Type ValueType { get; } = typeof(NullableWrapperOfStruct<DateTime>);

        public string LocalizedName { get; } = Strings.NullableDateTime;

        /// <summary>
        /// The wrapper converter is handed the default DateTime converter for the wrapped value.
        /// </summary>
        public IDtoConverter DtoConverter { get; } =
            new DtoNullableWrapperOfStructConverter<DateTime, DateTime>(new DtoDefaultConverter<DateTime>());

        public TypeDefinitionId TypeDefinitionId { get; } =  new TypeDefinitionId(new Guid("93C9561E-FB5A-457F-9EE6-987C69C06204"));
    }
}
