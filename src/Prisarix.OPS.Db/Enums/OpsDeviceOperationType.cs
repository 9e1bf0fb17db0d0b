/*
 * Lists device operation modes. Passive is 0 and so is the default, and Active is 1.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsDeviceOperationType.Passive, (ObjectLibOpsLocalizationDictionary) 627,
  OpsDeviceOperationType.Active, (ObjectLibOpsLocalizationDictionary) 628
})]
public enum OpsDeviceOperationType
{
  Passive,
  Active
}
