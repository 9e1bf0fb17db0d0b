/*
 * Defines shared field ids for property description data, each built from its own member name, so
 * every id's name string matches its field.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families
{
    public static class RepositoryPropertyDescriptionDataFieldIds
    {
        /// <summary>
        /// Each id is static readonly, so it is created once and shared by every caller.
        /// </summary>
        public static readonly DataValueFieldId PropertyId = new (nameof(PropertyId));

        public static readonly DataValueFieldId Name = new (nameof(Name));

        public static readonly DataValueFieldId CategoryName = new (nameof(CategoryName));

        public static readonly DataValueFieldId ValueTypeDefinitionId = new (nameof(ValueTypeDefinitionId));

        public static readonly DataValueFieldId Clarification = new (nameof(Clarification));

        public static readonly DataValueFieldId RangeValidValues = new (nameof(RangeValidValues));
    }
}
