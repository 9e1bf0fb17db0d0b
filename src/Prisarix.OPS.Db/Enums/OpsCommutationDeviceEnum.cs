/*
 * Lists commutation device kinds with explicit values. KZ_PROTECT_DEVICE is declared first but
 * valued 1, so the zero default is UNSOLDER_BOX.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsCommutationDeviceEnum.KZ_PROTECT_DEVICE, (ObjectLibOpsLocalizationDictionary) 256,
  OpsCommutationDeviceEnum.UNSOLDER_BOX, (ObjectLibOpsLocalizationDictionary) 257
})]
public enum OpsCommutationDeviceEnum
{
  KZ_PROTECT_DEVICE = 1,
  UNSOLDER_BOX = 0
}
