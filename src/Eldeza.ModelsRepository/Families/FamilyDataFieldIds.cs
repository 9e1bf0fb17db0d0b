/*
 * Holds the value field id under which a family's property order is stored.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families
{
    public static class FamilyDataFieldIds
    {

        public static readonly DataValueFieldId PropertiesOrder = new DataValueFieldId(nameof(PropertiesOrder));
    }
}
