/*
 * Field ids for a custom family description: three value fields and one reference collection
 * field. Each id is built from its own member name through nameof, so the id text matches the
 * field name.
 */
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.Families
{
    public static class CustomFamilyDescriptionDataFieldIds 
    {
        public static readonly DataValueFieldId FamilyId = new DataValueFieldId(nameof(FamilyId));
        public static readonly DataValueFieldId Name = new DataValueFieldId(nameof(Name));
        public static readonly DataValueFieldId OptionType = new DataValueFieldId(nameof(OptionType));

        public static readonly DataReferenceCollectionFieldId CustomProperties = 
            new DataReferenceCollectionFieldId(nameof(CustomProperties));
                
    }
}
