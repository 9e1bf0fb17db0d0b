/*
 * Describes a notifier by combining the supply, addressing, shell, device, tree-item, kit, PoE and
 * change-notification contracts with its own sound, power, mounting and direction fields. The
 * settable fields carry DataFieldPrimitive text keys. HasKzIsolationDevice, IsSoundNotifier and
 * NoiseLevel have getters only, so their values come from the implementing class.
 */
using System.ComponentModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.OPS.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Studio.Tree;
namespace Prisarix.OPS.Db.DbTables.DbDevices;

public interface IDbOpsNotifier :
  IDbOpsCurrentDevice,
  IDeviceType,
  IMultipleAddressDevice,
  IShellable,
  IDbOpsDevice,
  IItemComposite,
  IItem,
  ICategoryProvider,
  INotifyPropertyChanged,
  IDbKit,
  IDbPoeSupportDevice
{
  /// <summary>
  /// This is the only property declared here that is given a category, and that category comes from
  /// the platform dictionary rather than the OPS one.
  /// </summary>
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 72, Category = (PlatformLocalizationDictionary) 7)]
  bool HasKzIsolationDevice { get; }

  bool IsSoundNotifier { get; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 178)]
  double MaxSoundLevel { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 168)]
  OpsNotifierSystemTypeEnum NotifierSystemType { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 167)]
  OpsNotifierTypeEnum NotifierType { get; set; }

  [DataFieldPrimitive(Text = (WireCommonLocalizationDictionary) 56)]
  double Power { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 173)]
  double SoundLevel { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 174)]
  double SoundLevel500 { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 175)]
  double SoundLevel2000 { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 176)]
  double SoundLevel4000 { get; set; }

  /// <summary>
  /// Exposed through SpecField instead of DataFieldPrimitive. It reuses text key 178, the same key
  /// MaxSoundLevel uses.
  /// </summary>
  [SpecField(Text = (ObjectLibOpsLocalizationDictionary) 178)]
  double NoiseLevel { get; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 169)]
  OpsNotifierMountType MountType { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 172)]
  double MinPower { get; set; }

  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 170)]
  double ConeAngle { get; set; }

  /// <summary>
  /// Takes Unidirectional (100) or Bidirectional (200). A zero value, which is the default for an
  /// enum, matches neither member.
  /// </summary>
  [DataFieldPrimitive(Text = (ObjectLibOpsLocalizationDictionary) 645)]
  NotifierDirectionality NotifierDirectionality { get; set; }
}
