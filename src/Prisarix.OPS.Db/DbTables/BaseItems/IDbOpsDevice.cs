/*
 * Declares the name, height and width fields shared by OPS devices, each with a display order and
 * localized text and category keys.
 */
using Prisarix.Data;
using Prisarix.Platform;
using Prisarix.Reflection;
namespace Prisarix.OPS.Db.DbTables.BaseItems;

public interface IDbOpsDevice
{
  /// <summary>
  /// Flagged Main and given the field name "Name", which differs from its property name DbName.
  /// </summary>
  [PropertyOrder(100)]
  [DataFieldPrimitive(Text = (PlatformLocalizationDictionary) 24, Name = "Name", Category = (PlatformLocalizationDictionary) 18, Main = true)]
  string DbName { get; set; }

  [PropertyOrder(400)]
  [DataFieldPrimitive(Text = (PlatformLocalizationDictionary) 82, Category = (PlatformLocalizationDictionary) 21)]
  double DbHeight { get; set; }

  [PropertyOrder(401)]
  [DataFieldPrimitive(Text = (PlatformLocalizationDictionary) 79, Category = (PlatformLocalizationDictionary) 21)]
  double DbWidth { get; set; }
}
