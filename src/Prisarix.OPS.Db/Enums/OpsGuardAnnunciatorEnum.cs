/*
 * Lists guard annunciator kinds with explicit values 1 to 20 and none at 0, so a zero value names
 * no member. Most members use the consecutive OPS keys 440 to 456. Sound and Combined use 180 and
 * 182, and Other uses a CAE model key.
 */
using Prisarix.CAE.Model.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.Enums;

[Enum(new object[]
{
  OpsGuardAnnunciatorEnum.Ohmic, (ObjectLibOpsLocalizationDictionary) 440,
  OpsGuardAnnunciatorEnum.Magnet, (ObjectLibOpsLocalizationDictionary) 441,
  OpsGuardAnnunciatorEnum.EndWay, (ObjectLibOpsLocalizationDictionary) 442,
  OpsGuardAnnunciatorEnum.Kick, (ObjectLibOpsLocalizationDictionary) 443,
  OpsGuardAnnunciatorEnum.Piezoelectric, (ObjectLibOpsLocalizationDictionary) 444,
  OpsGuardAnnunciatorEnum.Capacitive, (ObjectLibOpsLocalizationDictionary) 445,
  OpsGuardAnnunciatorEnum.Sound, (ObjectLibOpsLocalizationDictionary) 180,
  OpsGuardAnnunciatorEnum.Ultrasonic, (ObjectLibOpsLocalizationDictionary) 446,
  OpsGuardAnnunciatorEnum.OptoelectronicActiveOneBlock, (ObjectLibOpsLocalizationDictionary) 447,
  OpsGuardAnnunciatorEnum.OptoelectronicActiveTwoBlock, (ObjectLibOpsLocalizationDictionary) 448,
  OpsGuardAnnunciatorEnum.OptoelectronicPassiveVolumetric, (ObjectLibOpsLocalizationDictionary) 449,
  OpsGuardAnnunciatorEnum.OptoelectronicPassiveSuperficial, (ObjectLibOpsLocalizationDictionary) 450,
  OpsGuardAnnunciatorEnum.OptoelectronicPassiveLinear, (ObjectLibOpsLocalizationDictionary) 451,
  OpsGuardAnnunciatorEnum.Combined, (ObjectLibOpsLocalizationDictionary) 182,
  OpsGuardAnnunciatorEnum.RadioOneBlock, (ObjectLibOpsLocalizationDictionary) 452,
  OpsGuardAnnunciatorEnum.RadioTwoBlock, (ObjectLibOpsLocalizationDictionary) 453,
  OpsGuardAnnunciatorEnum.AlarmHand, (ObjectLibOpsLocalizationDictionary) 454,
  OpsGuardAnnunciatorEnum.AlarmFoot, (ObjectLibOpsLocalizationDictionary) 455,
  OpsGuardAnnunciatorEnum.Electrocontact, (ObjectLibOpsLocalizationDictionary) 456,
  OpsGuardAnnunciatorEnum.Other, (CaeModelLocalizationDictionary) 2
})]
public enum OpsGuardAnnunciatorEnum
{
  // Other has the lowest value, 1, though the attribute lists it last. As in the fire sensor
  // enums, its text comes from the CAE model dictionary.
  Other = 1,
  Ohmic = 2,
  Magnet = 3,
  EndWay = 4,
  Kick = 5,
  Piezoelectric = 6,
  Capacitive = 7,
  Sound = 8,
  Ultrasonic = 9,
  OptoelectronicActiveOneBlock = 10,
  OptoelectronicActiveTwoBlock = 11,
  OptoelectronicPassiveVolumetric = 12,
  OptoelectronicPassiveSuperficial = 13,
  OptoelectronicPassiveLinear = 14,
  Combined = 15,
  RadioOneBlock = 16,
  RadioTwoBlock = 17,
  AlarmHand = 18,
  AlarmFoot = 19,
  Electrocontact = 20,
}
