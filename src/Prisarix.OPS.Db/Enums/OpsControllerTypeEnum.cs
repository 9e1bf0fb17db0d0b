/*
 * Lists controller kinds, numbered implicitly from 0 in declaration order. The Enum attribute
 * pairs each member with a text key, taken from the OPS dictionary except for COMMUTATOR, which
 * uses the WireCommon one. The attribute's order differs from the numeric order and does not set
 * the values.
 */
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsControllerTypeEnum.TRAIN_OF_ALARM, (ObjectLibOpsLocalizationDictionary) 262,
  OpsControllerTypeEnum.TRAIN_OF_ADDRESS_ANALOGOUS, (ObjectLibOpsLocalizationDictionary) 263,
  OpsControllerTypeEnum.ACCESS_CONTROL, (ObjectLibOpsLocalizationDictionary) 144,
  OpsControllerTypeEnum.EXUCUTIVE_DEVICE, (ObjectLibOpsLocalizationDictionary) 264,
  OpsControllerTypeEnum.DASHBOARD, (ObjectLibOpsLocalizationDictionary) 265,
  OpsControllerTypeEnum.INDICATOR_PANEL, (ObjectLibOpsLocalizationDictionary) 266,
  OpsControllerTypeEnum.TRANSDUCER_INTERFACES, (ObjectLibOpsLocalizationDictionary) 267,
  OpsControllerTypeEnum.ADDRESS_REAMER, (ObjectLibOpsLocalizationDictionary) 268,
  OpsControllerTypeEnum.ENCRYPTION_DEVICE, (ObjectLibOpsLocalizationDictionary) 269,
  OpsControllerTypeEnum.DECRYPTION_DEVICE, (ObjectLibOpsLocalizationDictionary) 270,
  OpsControllerTypeEnum.SOUND_AMPLIFIER, (ObjectLibOpsLocalizationDictionary) 271,
  OpsControllerTypeEnum.COMMUTATOR, (WireCommonLocalizationDictionary) 37,
  OpsControllerTypeEnum.VIDEO_RECORDER, (ObjectLibOpsLocalizationDictionary) 606,
  OpsControllerTypeEnum.COMMUTATION_BLOCK, (ObjectLibOpsLocalizationDictionary) 608,
  OpsControllerTypeEnum.OTHER, (ObjectLibOpsLocalizationDictionary) 251,
  OpsControllerTypeEnum.SERVER, (ObjectLibOpsLocalizationDictionary) 648,
  OpsControllerTypeEnum.ROUTER, (ObjectLibOpsLocalizationDictionary) 649
})]
public enum OpsControllerTypeEnum
{
  TRAIN_OF_ALARM,
  TRAIN_OF_ADDRESS_ANALOGOUS,
  ACCESS_CONTROL,
  EXUCUTIVE_DEVICE,
  DASHBOARD,
  INDICATOR_PANEL,
  TRANSDUCER_INTERFACES,
  OTHER,
  ADDRESS_REAMER,
  ENCRYPTION_DEVICE,
  DECRYPTION_DEVICE,
  SOUND_AMPLIFIER,
  COMMUTATOR,
  VIDEO_RECORDER,
  COMMUTATION_BLOCK,
  SERVER,
  ROUTER
}
