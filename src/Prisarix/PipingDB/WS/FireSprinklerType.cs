/*
 * Defines the two fire sprinkler kinds and pairs each value with its localization dictionary entry
 * through EnumAttribute.
 */
using Prisarix.PipingDB.Localization;
using Prisarix.Reflection;

namespace Prisarix.PipingDB.WS;

[EnumAttribute(new object[]
{
    FireSprinklerType.Sprinkler, PipingDBLocalizationDictionary.СпринклерныйОросительныйОповещатель,
    FireSprinklerType.Drencher, PipingDBLocalizationDictionary.ДренчерныйОросительныйОповещатель,
})]
public enum FireSprinklerType : int
{
    Sprinkler = 0,

    Drencher = 1,
}
