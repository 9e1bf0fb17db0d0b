/*
 * Lists camera accessory kinds, numbered 0 to 2 in declaration order. The Enum attribute pairs
 * each with an OPS localization key.
 */
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.DbTables.VideoSurveillance;

[Enum(new object[]
{
  CameraAccessoriesType.Casing, (ObjectLibOpsLocalizationDictionary) 564,
  CameraAccessoriesType.Bracket, (ObjectLibOpsLocalizationDictionary) 565,
  CameraAccessoriesType.MemoryCard, (ObjectLibOpsLocalizationDictionary) 566
})]
public enum CameraAccessoriesType
{
  Casing,
  Bracket,
  MemoryCard
}
