namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

/// <summary>
/// Постоянная связка сигнал — порт шаблона.
/// Строка проводки сборки, не имеющая компонентной единицы: состоит из ссылок на сигнал, на контроллер и на его порт.
/// </summary>
[ItemSerializable(Name = "AsuNodeTemplateLink")]
public sealed class DbAsuNodeTemplateLink: DbKitItem
{
    /// <summary>Код единицы шаблона, к которой относится сигнал.</summary>
    [DatabaseSerializable]
    public int SignalUnitId { get; set; }

    /// <summary>Код сигнала устройства.</summary>
    [DatabaseSerializable]
    public int TrainId { get; set; }

    /// <summary>Код единицы шаблона контроллера — владельца порта.</summary>
    [DatabaseSerializable]
    public int ControllerUnitId { get; set; }

    /// <summary>Код позиции порта на контроллере.</summary>
    [DatabaseSerializable]
    public int PortId { get; set; }

    /// <summary>Положение строки в перечне проводки.</summary>
    [DatabaseSerializable]
    public int SortOrder { get; set; }

    /// <inheritdoc/>
    public override bool AllowExpand => false;

    /// <inheritdoc/>
    public override string Text => Signal is { } connection && DeviceUnit is not null
        ? PortText.Length > 0
            ? $"{SignalText} → {ControllerText}: {PortText}"
            : SignalText + " → " + ControllerText
        : LocalizationManagerExtension.GetLocalizedString<AsuDbLocalizationDictionary>(AsuDbLocalizationDictionary.ПодключениеНеНайдено);

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => Signal is { } connection ? connection.Connection.Images : Array.Empty<Enum>();

    /// <summary>Текст сигнала устройства.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Сигнал, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(1)]
    public string SignalText => Signal is { } connection ? connection.Title : string.Empty;

    /// <summary>Текст контроллера — владельца порта.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Контроллер, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(2)]
    public string ControllerText => DeviceUnit?.Title ?? string.Empty;

    /// <summary>Текст позиции порта на контроллере.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Порт, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(3)]
    public string PortText => ParentKit is DbAsuNodeTemplate template ? template.PortLabelOf(this) ?? string.Empty : string.Empty;

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Wiring rows offer removal only; no copy item is added because a row has no component
        // unit of its own and is fixed by its four codes.
        List<ContextMenuCommandItem> menuItems = new();
        AddRemoveMenuItem(isReadOnly, menuItems, PlatformLocalizationDictionary.Удалить);
        return menuItems;
    }

    /// <inheritdoc/>
    protected override void RemoveClick(MenuItemClickEventArgs eventArgs)
    {
        // Removal waits for a Yes answer; the message names the row by its current Text, which may
        // be the "connection not found" text when the signal or controller no longer resolves.
        Guard.ThrowIf.Argument.IsNull(eventArgs);
        var message = string.Format(LocalizationManagerExtension.GetLocalizedString<CAE.Model.Localization.CaeModelLocalizationDictionary>(CAE.Model.Localization.CaeModelLocalizationDictionary.ВыПодвердитеУдалениеДанныхПоUn),
            Text);
        if (CwPlatform.ResolveNotNull<Platform.PlatformIfaces.IMessageBox>().Show(
            message,
            LocalizationManagerExtension.GetLocalizedString<Studio.Localization.StudioKitLocalizationDictionary>(Studio.Localization.StudioKitLocalizationDictionary.ПодтверждениеУдаления),
            Platform.PlatformIfaces.MessageBoxButton.YesNo,
            Platform.PlatformIfaces.MessageBoxImage.Question) == Platform.PlatformIfaces.DialogResult.Yes)
        {
            // Only the Yes answer removes the row; No or closing the box leaves the template
            // unchanged.
            base.RemoveClick(eventArgs);
        }
    }

    /// <summary>Обновляет текст строки после изменения компонентной единицы или сигнала.</summary>
    internal void RefreshText()
    {
        // Text, SignalText, ControllerText and PortText are all computed from the parent template,
        // so each must be raised; raising only Text would leave the property grid showing stale
        // values.
        InvokePropertyChanged(nameof(Text));
        InvokePropertyChanged(nameof(SignalText));
        InvokePropertyChanged(nameof(ControllerText));
        InvokePropertyChanged(nameof(PortText));
    }

    /// <summary>Подключение сигнала в шаблоне или <see langword="null"/>.</summary>
    private AsuTemplateConnection? Signal => ParentKit is DbAsuNodeTemplate template ? template.SignalOf(this) : null;

    /// <summary>Компонентная единица владельца порта или <see langword="null"/>.</summary>
    private DbAsuNodeTemplateUnit? DeviceUnit => ParentKit is DbAsuNodeTemplate template ? template.DeviceUnitOf(this) : null;
};
