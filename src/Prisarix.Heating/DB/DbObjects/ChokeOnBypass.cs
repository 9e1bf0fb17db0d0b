/*
 * Names the first and second choke on a bypass and pairs each with a localized label.
 */
using Prisarix.Heating.DB.Localization;
using Prisarix.Reflection;

namespace Prisarix.Heating.DB.DbObjects
{
    [Enum(ChokeOnBypass.First, HtDbLocalizationDictionary.ПервыйШтуцер,
        ChokeOnBypass.Second, HtDbLocalizationDictionary.ВторойШтуцер)]
    public enum ChokeOnBypass
    {
        First,
        Second
    }
}
