/*
 * Lists link address kinds. NOT_DEFINED is fixed at 4, which leaves 3 unused. Because NOT_ADDRESS
 * is 0, a default value reads as NOT_ADDRESS rather than NOT_DEFINED.
 */
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsAddressTypeEnum.NOT_DEFINED, (PlatformLocalizationDictionary) 188,
  OpsAddressTypeEnum.NOT_ADDRESS, (ObjectLibOpsLocalizationDictionary) 252,
  OpsAddressTypeEnum.ADDRESS, (ObjectLibOpsLocalizationDictionary) 253,
  OpsAddressTypeEnum.LINE, (ObjectLibOpsLocalizationDictionary) 254
})]
public enum OpsAddressTypeEnum
{
  NOT_ADDRESS,
  ADDRESS,
  LINE,
  NOT_DEFINED = 4
}
