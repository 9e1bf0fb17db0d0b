/*
 * Lists link kinds: BUS is 0, then INTERFACE, POWER, PORT and IO_CHANNEL take 5 to 8, leaving 1 to
 * 4 unused. BUS and PORT take their labels from the WireCommon dictionary and the rest from the
 * OPS one.
 */
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsLinkTypeEnum.BUS, (WireCommonLocalizationDictionary) 51,
  OpsLinkTypeEnum.INTERFACE, (ObjectLibOpsLocalizationDictionary) 233,
  OpsLinkTypeEnum.POWER, (ObjectLibOpsLocalizationDictionary) 113,
  OpsLinkTypeEnum.PORT, (WireCommonLocalizationDictionary) 52,
  OpsLinkTypeEnum.IO_CHANNEL, (ObjectLibOpsLocalizationDictionary) 597
})]
public enum OpsLinkTypeEnum
{
  BUS,
  INTERFACE = 5,
  POWER = 6,
  PORT = 7,
  IO_CHANNEL = 8
}
