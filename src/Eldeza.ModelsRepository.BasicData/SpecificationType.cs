/*
 * Chooses whether a specification is organised by equipment or by system, as a localized data enum
 * with stored constants 0 and 1.
 */
using Eldeza.DataEnum;
using Eldeza.Localization;
using Eldeza.ModelsRepository.BasicData.Resources;

namespace Eldeza.ModelsRepository.BasicData
{
    /// <summary>
    /// Specification type
    /// </summary>
    [DataEnum("{0806CADF-8488-4D95-9910-8A5D5EED3AD8}", true)]
    [LocalizeEnum(typeof(Strings), "SpecificationType")]
    public enum SpecificationType
    {
        /// <summary>
        /// The localization key EquipmentTypes differs from the member name ByEquipment. The
        /// attribute argument, not the member name, gives the key.
        /// </summary>
        [DataEnumConstantName(0)]
        [LocalizeEnumMember("EquipmentTypes")]
        ByEquipment,

        [DataEnumConstantName(1)]
        [LocalizeEnumMember("Systems")]
        BySystem
    }
}
