/*
 * Describes the Money value type to the data provider: its runtime type, a display name, a DTO
 * converter, a fixed type id and a factory for fields that start at Money.Default; Money fields
 * may be used in custom families.
 */
using Eldeza.ModelsRepository.DataProvider.Fields;
using Eldeza.ModelsRepository.DataProvider.Resources;
using Eldeza.ModelsRepository.DataProvider.TypesConverters;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.DataProvider.TypeDefinitions
{
    [TypeDefinition]
    internal sealed class MoneyTypeDefinition : ITypeDefinition
    {
        public Type ValueType
        {
            get { return typeof (Money); }
        }

        public bool CanUseInCustomFamilies
        {
            get { return true; }
        }

        /// <summary>
        /// Each call returns a new DataField, so fields never share one holder; its generic
        /// argument matches ValueType.
        /// </summary>
        public IDataField CreateField()
        {
            return new DataField<Money>(Money.Default);
        }

        public string LocalizedName { get; } = Strings.Money;

        public IDtoConverter DtoConverter { get; } = new DtoMoneyConverter();

        public TypeDefinitionId TypeDefinitionId { get; } = new TypeDefinitionId(new Guid("{B56E5F62-74DB-4fb1-951D-D15614B0AC13}"));
    }
}
