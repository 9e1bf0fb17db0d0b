/*
 * Defines the control device data type. Its persisted structural fields (slave interface count and
 * cable lengths) also appear as editable properties, alongside a fixed image list and a hidden
 * list of slot-socket links. Other behaviour comes from DbOpsCurrentControlDevice, and the two
 * DbConverter attributes attach DbDrcConverter and DbTrainIdCreator to the type. SetEmptyObject
 * and EmptyObjRef hold one reference for the whole type rather than one per instance.
 */
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.OPS.Db.DbObjects;
using Prisarix.OPS.Db.DbTables.BaseItems;
using Prisarix.OPS.Db.DbTables.DbOpsLinks;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Db.Interfaces;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using OpsLocalizationDictionary = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;
using PR = Prisarix.OPS.OpsImages.OpsImages;

namespace Prisarix.OPS.Db.DbTables.DbDevices;

/// <summary>
/// The DataType attribute lists the main module and simulator applications in ExceptApplication, so
/// the type is declared as excluded there. The three cable lengths are plain doubles with no range
/// applied in this class.
/// </summary>
[ItemSerializable]
[DbConverter(typeof(DbDrcConverter))]
[DataType(Text = OpsLocalizationDictionary.OpsControlDevice, Name = "OpsControlDevice",
    Category = OpsLocalizationDictionary.ControlAndIndicationDevices, ExceptApplication = [ ApplicationTypeEnum.MainModule, ApplicationTypeEnum.Simulator ])]
[DbConverter(typeof(DbTrainIdCreator))]
public sealed class DbOpsControlDevice : DbOpsCurrentControlDevice, IDbControlDevice, IShellable
{
    /// <summary>
    /// Overwrites the static EmptyObjRef, so the latest call on any instance replaces the value
    /// every instance sees; the argument is stored without a null check.
    /// </summary>
    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    /// <summary>
    /// Static with a private setter, so SetEmptyObject is the only way to change it; it stays null
    /// until that method is first called.
    /// </summary>
    public static IDbObject EmptyObjRef { get; private set; }

    /// <summary>
    /// Кол-во ведомых интерфейсов.
    /// </summary>
    [PropertyOrder(213)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.InterfaceSlaveCount,
        Description = OpsLocalizationDictionary.InterfaceSlaveCount_Description,
        Category = PlatformLocalizationDictionary.Structure)]
    [Property(Text = OpsLocalizationDictionary.InterfaceSlaveCount,
        Description = OpsLocalizationDictionary.InterfaceSlaveCount_Description, Category = PlatformLocalizationDictionary.Structure)]
    public int InterfaceSlaveCount { get; set; }

    /// <summary>
    /// Длина кабеля к интерфейсу. Метров.
    /// </summary>
    [PropertyOrder(216)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.MaxInterfaceCableLength,
        Description = OpsLocalizationDictionary.MaxInterfaceCableLength_Description,
        Category = PlatformLocalizationDictionary.Structure)]
    [Property(Text = OpsLocalizationDictionary.MaxInterfaceCableLength,
        Description = OpsLocalizationDictionary.MaxInterfaceCableLength_Description, Category = PlatformLocalizationDictionary.Structure)]
    public double MaxInterfaceCableLength { get; set; }

    /// <summary>
    /// Длина кабеля к ПК. Метров.
    /// </summary>
    [PropertyOrder(217)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.MaxPcCableLength, Description = OpsLocalizationDictionary.MaxPcCableLength_Description,
        Category = PlatformLocalizationDictionary.Structure)]
    [Property(Text = OpsLocalizationDictionary.MaxPcCableLength, Description = OpsLocalizationDictionary.MaxPcCableLength_Description,
        Category = PlatformLocalizationDictionary.Structure)]
    public double MaxPcCableLength { get; set; }

    /// <summary>
    /// Длина кабеля к принтеру. Метров.
    /// </summary>
    [PropertyOrder(218)]
    [DataFieldPrimitive(Text = OpsLocalizationDictionary.MaxPrinterCableLength,
        Description = OpsLocalizationDictionary.MaxPrinterCableLength_Description, Category = PlatformLocalizationDictionary.Structure)]
    [Property(Text = OpsLocalizationDictionary.MaxPrinterCableLength,
        Description = OpsLocalizationDictionary.MaxPrinterCableLength_Description, Category = PlatformLocalizationDictionary.Structure)]
    public double MaxPrinterCableLength { get; set; }
    /// <summary>
    /// Builds a new one-item list holding PR.AnnunciatorImage on every read, so callers never share
    /// or alter a stored list.
    /// </summary>
    public override IEnumerable<Enum> Images =>
        new List<Enum>
        {
            PR.AnnunciatorImage
        };

    /// <summary>
    /// Выделенные колодки в объекте
    /// </summary>
    [DataFieldList(Visible = false,
        Text = OpsLocalizationDictionary.ImplementingMechanisms_Text,
        Name = "DbSlotSockets", RelationType = typeof(DbOpsLink), Category = PlatformLocalizationDictionary.Structure)]
    public List<DbOpsLink> DbSlotSockets { get; set; } = [];
}
