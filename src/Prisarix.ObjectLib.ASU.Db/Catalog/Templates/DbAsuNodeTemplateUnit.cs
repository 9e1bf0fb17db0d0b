namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using Prisarix.CAE.Db;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.OPS.Db.DbTables.TrainDevices;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;

/// <summary>
/// Компонентная единица шаблона узла АСУ.
/// Представляет одно устройство состава узла с его размещением по макету шкафа.
/// </summary>
public abstract class DbAsuNodeTemplateUnit: DbMaterialSet.DbUtilityUnit
{
    /// <summary>
    /// Never null; an empty position makes PositionOrPlace fall back to the ordinal number.
    /// </summary>
    private string _position = string.Empty;

    /// <summary>Размещение устройства по макету шкафа: номер, имя или надпись.</summary>
    [DatabaseSerializable]
    [Property(Text = PlatformLocalizationDictionary.Позиция, Category = PlatformLocalizationDictionary.Данные)]
    [PropertyOrder(199)]
    public string Position
    {
        get => _position;
        set
        {
            // Position is part of the title "[position] name", so the title is refreshed on every
            // change, even when the value is the same.
            Guard.ThrowIf.Argument.IsNull(value);
            _position = value;
            TitleNameChanged();
        }
    }

    /// <summary>Код единицы шаблона.</summary>
    [DatabaseSerializable]
    public int UnitId { get; set; }

    /// <summary>Дескриптор устройства.</summary>
    public IDbObject? CatalogDevice => UtilityObject;

    /// <summary>Текст устройства узла с его размещением по макету шкафа.</summary>
    public string Title => CatalogDevice?.DbName is { } catalogName
        ? "[" + Position + "] " + catalogName
        : Text;

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => CatalogDevice is IItem item ? item.Images : base.Images;

    /// <inheritdoc/>
    // Устройство узла состоит из одного экземпляра каталожного дескриптора;
    // значение только для чтения, установка не имеет силы.
    public override double SpecCount { get => 1; set { } }

    /// <summary>Возвращает размещение устройства: задано — то, иначе порядковый номер в перечне устройств узла с 1.</summary>
    public string PositionOrPlace(int index)
    {
        // Whitespace-only positions count as not given. Example: index 2 with position "  " gives
        // "3"; with position " A1 " gives "A1".
        var position = Position.Trim();
        return position.Length > 0 ? position : (index + 1).ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Возвращает единицу шаблона для устройства каталога.</summary>
    public static DbAsuNodeTemplateUnit For(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // The order of tests matters: a device with no cabinet kind is a field device even if a
        // controller could take it; among cabinet devices, those a controller takes become modules
        // and all others controllers.
        DbAsuNodeTemplateUnit unit = IsFieldDevice(device) ? new DbAsuNodeTemplateFieldDevice()
            : IsModule(device) ? new DbAsuNodeTemplateModule() : new DbAsuNodeTemplateController();
        // The catalog device is set after the type is chosen, so every unit created here has a
        // catalog device.
        unit.UtilityObject = device;
        return unit;
    }

    /// <summary>Проверяет, что устройство относится к полевому уровню шкафов узла АСУ.</summary>
    public static bool IsFieldDevice(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // Field level means the device has no cabinet placement kind at all.
        return CabinetDeviceKind.For(device) is null;
    }

    /// <summary>Проверяет, что устройство является модулем, устанавливаемым на контроллер.</summary>
    public static bool IsModule(IDbObject device)
    {
        Guard.ThrowIf.Argument.IsNull(device);
        // Module means a controller can take the device, as decided by the controller kind.
        return ControllerKind.Instance.TakesDevice(device);
    }

    /// <summary>Проверяет, что единица допустима для копирования на шаблон.</summary>
    internal virtual bool CanCopyIn(DbAsuNodeTemplate template) => CatalogDevice is not null;

    /// <summary>Создаёт копию единицы для шаблона или возвращает <see langword="null"/>.</summary>
    internal virtual DbAsuNodeTemplateUnit? CopyIn(DbAsuNodeTemplate template) =>
        CatalogDevice is not null ? CreateCopy() as DbAsuNodeTemplateUnit : null;

    /// <summary>Единица, на которую в остове установлена единица; устройства лежат отдельно.</summary>
    internal virtual DbAsuNodeTemplateUnit? HolderIn(DbAsuNodeTemplate template) => null;

    /// <summary>Вид размещения среди единиц шаблона; нет — единица не размещается в остове.</summary>
    internal virtual CabinetDeviceKind? KindStandingAmong(ImmutableArray<DbAsuNodeTemplateUnit> units) => null;

    /// <summary>Проверяет, что единица размещается в остове шкафа.</summary>
    internal bool StandsAmong(ImmutableArray<DbAsuNodeTemplateUnit> units) => KindStandingAmong(units) is not null;

    /// <summary>Позиции портов, которые единица задаёт контроллеру.</summary>
    internal virtual ImmutableArray<DbOpsTrainKitItem> PortsIn(DbAsuNodeTemplate template) => ImmutableArray<DbOpsTrainKitItem>.Empty;

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Copy is offered only inside a template and only when the unit can be placed there; the
        // base items follow after it.
        var menuItems = new List<ContextMenuCommandItem>();
        if (Parent is DbAsuNodeTemplate template && CanCopyIn(template))
            AddCopyMenuItem(isReadOnly, menuItems, PlatformLocalizationDictionary.Копировать);
        menuItems.AddRange(base.GetMenuItems(isReadOnly));
        return menuItems;
    }

    /// <inheritdoc/>
    protected override void CopyMenuItemClick(MenuItemClickEventArgs eventArgs)
    {
        Guard.ThrowIf.Argument.IsNull(eventArgs);
        // The tree selects the copy only when one was made and a tree control is present; a failed
        // copy leaves the selection unchanged.
        if (Parent is DbAsuNodeTemplate template && template.CopyUnit(this) is { } copy && eventArgs.TreeControl is not null)
            eventArgs.TreeControl.SelectedItem = copy;
    }

    /// <inheritdoc/>
    protected override string GetTitleName(IDataObject dataObject)
    {
        // Same bracket format as Title, so the tree name and Title agree when the catalog name is
        // the data object text.
        Guard.ThrowIf.Argument.IsNull(dataObject);
        return "[" + Position + "] " + dataObject.Text;
    }

    /// <summary>При смене текста обновляются тексты связок шаблона.</summary>
    protected override void OnTextChanged()
    {
        // Wiring rows show unit titles, so they are refreshed after the base has updated this
        // unit's text.
        base.OnTextChanged();
        (Parent as DbAsuNodeTemplate)?.RefreshLinkTexts();
    }
};
