/*
 * Lists IO channel kinds numbered 0 to 3. The Enum attribute pairs labels with Digital, Analog and
 * Discrete only, so Channel (3) is not listed there.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  IoChannelType.Digital, (ObjectLibOpsLocalizationDictionary) 602,
  IoChannelType.Analog, (ObjectLibOpsLocalizationDictionary) 603,
  IoChannelType.Discrete, (ObjectLibOpsLocalizationDictionary) 604
})]
public enum IoChannelType
{
  Digital,
  Analog,
  Discrete,
  Channel
}
