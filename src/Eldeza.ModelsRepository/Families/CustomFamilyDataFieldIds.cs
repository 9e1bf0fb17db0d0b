/*
 * Holds the shared reference field id under which a custom family description is stored.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families
{
    public static class CustomFamilyDataFieldIds
    {
        public static readonly DataReferenceFieldId CustomFamilyDescription = new DataReferenceFieldId(nameof(CustomFamilyDescription));
    }
}
