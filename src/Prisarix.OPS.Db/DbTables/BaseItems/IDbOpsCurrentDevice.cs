/*
 * Declares the supply-related fields that device interfaces such as IDbOpsNotifier inherit: a
 * train-supply flag, a voltage range, duty and fire currents, and battery settings. Each property
 * has a display order and a DataFieldPrimitive entry whose text and category keys index a
 * localization dictionary. Every property here uses category key 46.
 */
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using static Prisarix.OPS.Db.DbTables.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.DbTables.BaseItems;

public interface IDbOpsCurrentDevice
{
  [PropertyOrder(300)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 61, Category = (ObjectLibOpsLocalizationDictionary) 46, DefaultValue = true)]
  bool TrainSupply { get; set; }

  [PropertyOrder(301)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 47, Category = (ObjectLibOpsLocalizationDictionary) 46, DefaultValue = 9)]
  double VoltageRangeLower { get; set; }

  /// <summary>
  /// Shares the order value 301 with VoltageRangeLower. It sets no DefaultValue in its attribute,
  /// and neither does FireCurrent.
  /// </summary>
  [PropertyOrder(301)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 59, Category = (ObjectLibOpsLocalizationDictionary) 46)]
  double DutyCurrent { get; set; }

  [PropertyOrder(302)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 60, Category = (ObjectLibOpsLocalizationDictionary) 46)]
  double FireCurrent { get; set; }

  /// <summary>
  /// Its default of 30 pairs with the lower bound's default of 9, giving a 9 to 30 range before any
  /// edit.
  /// </summary>
  [PropertyOrder(305)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 45, Category = (ObjectLibOpsLocalizationDictionary) 46, DefaultValue = 30)]
  double VoltageRangeUpper { get; set; }

  [PropertyOrder(306)]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 62, Category = (ObjectLibOpsLocalizationDictionary) 46, DefaultValue = false)]
  bool IsBatterySupply { get; set; }

  /// <summary>
  /// This is the only member here tied to a dynamic filter type, IsShowDeviceBatteryCount. That
  /// type is reached through the static using of PropertyVisible.
  /// </summary>
  [PropertyOrder(307)]
  [DynamicPropertyFilter(typeof (IsShowDeviceBatteryCount))]
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 27, Category = (ObjectLibOpsLocalizationDictionary) 46)]
  int BatteryCount { get; set; }
}
