/*
 * Lists camera build kinds. COMLEX is 0 and so is the default, and MONOBLOCK is 1.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsCameraTypeEnum.COMLEX, (ObjectLibOpsLocalizationDictionary) 247,
  OpsCameraTypeEnum.MONOBLOCK, (ObjectLibOpsLocalizationDictionary) 248
})]
public enum OpsCameraTypeEnum
{
  COMLEX,
  MONOBLOCK
}
