/*
 * Lists link kinds INPUT (0), OUTPUT (1) and SWITCH (2). SWITCH takes its label from the
 * WireCommon dictionary and the other two from the OPS one.
 */
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  ElLinkTypeEnum.INPUT, (ObjectLibOpsLocalizationDictionary) 231,
  ElLinkTypeEnum.OUTPUT, (ObjectLibOpsLocalizationDictionary) 232,
  ElLinkTypeEnum.SWITCH, (WireCommonLocalizationDictionary) 588
})]
public enum ElLinkTypeEnum
{
  INPUT,
  OUTPUT,
  SWITCH
}
