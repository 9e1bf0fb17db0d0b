/*
 * Lists annunciator address kinds numbered 0 to 2. Keys 252 and 253 are the same ones
 * OpsAddressTypeEnum uses for NOT_ADDRESS and ADDRESS, while ADDRESS_ANALOGOUS uses 255.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsAddressAnnunciatorTypeEnum.NOT_ADDRESS, (ObjectLibOpsLocalizationDictionary) 252,
  OpsAddressAnnunciatorTypeEnum.ADDRESS, (ObjectLibOpsLocalizationDictionary) 253,
  OpsAddressAnnunciatorTypeEnum.ADDRESS_ANALOGOUS, (ObjectLibOpsLocalizationDictionary) 255
})]
public enum OpsAddressAnnunciatorTypeEnum
{
  NOT_ADDRESS,
  ADDRESS,
  ADDRESS_ANALOGOUS
}
