/*
 * Field-level device unit of an ASU node template. It stores where the device is installed, which
 * defaults to in the field, and two optional kit links: an embedded part and a mounting. The
 * property grid shows each link only when its filter type allows it. PartOf maps a part kind to
 * one of these links, and any kind other than EmbeddedPart returns Mounting. Child signal sets are
 * shown through a view tied to this unit.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using System.ComponentModel;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

/// <summary>
/// Устройство полевого уровня на узле ASU.
/// </summary>
[ItemSerializable(Name = "AsuNodeTemplateFieldDevice")]
public sealed class DbAsuNodeTemplateFieldDevice: DbAsuNodeTemplateUnit, IInstalledFieldDevice
{
    /// <summary>Размещение устройства по умолчанию.</summary>
    public const AsuDeviceInstallation DefaultInstallation = AsuDeviceInstallation.InField;

    /// <summary>Размещение устройства.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.УстановкаУстройства, Category = AsuDbLocalizationDictionary.ПолевоеУстройство)]
    [PropertyOrder(200)]
    public AsuDeviceInstallation Installation { get; set; } = AsuDeviceInstallation.InField;

    /// <summary>Закладная конструкция.</summary>
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.ListLink)]
    [Property(Text = AsuDbLocalizationDictionary.ЗакладнаяКонструкция,
        Category = AsuDbLocalizationDictionary.ПолевоеУстройство,
        EditorType = typeof(DbEditorExistObjectNotFiltred), TypeConverter = typeof(AssemblyUnitConverter), HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(EmbeddedPartShown))]
    [PropertyOrder(201)]
    public DbDevice.DbPrefabModelKit? EmbeddedPart { get; set; }

    /// <summary>Тип крепления.</summary>
    [DatabaseSerializable(PropertyType = DbSerializablePropertyType.ListLink)]
    [Property(Text = AsuDbLocalizationDictionary.ТипКрепления,
        Category = AsuDbLocalizationDictionary.ПолевоеУстройство,
        EditorType = typeof(DbEditorExistObjectNotFiltred), TypeConverter = typeof(AssemblyUnitConverter), HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(MountingShown))]
    [PropertyOrder(202)]
    public DbDevice.DbPrefabModelKit? Mounting { get; set; }

    /// <summary>Возвращает деталь устройства заданного рода или <see langword="null"/>.</summary>
    public DbDevice.DbPrefabModelKit? PartOf(FieldDevicePartKind kind) => kind switch
    {
        FieldDevicePartKind.EmbeddedPart => EmbeddedPart,
        _ => Mounting,
    };

    /// <inheritdoc/>
    protected override DbMaterialSet.ViewItem ViewOf(IItem child)
    {
        // The guard runs before the type test, so a null child is handled here and does not fall
        // through to base.ViewOf.
        Guard.ThrowIf.Argument.IsNull(child);
        // A DbOpsTrainKitItem child gets a TemplateSignalView bound to this field device. Every
        // other child keeps the view chosen by the base unit.
        return child is DbOpsTrainKitItem signalSet ? new TemplateSignalView(this, signalSet) : base.ViewOf(child);
    }
};
