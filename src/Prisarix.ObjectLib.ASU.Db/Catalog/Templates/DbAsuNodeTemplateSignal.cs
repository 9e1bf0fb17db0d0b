/*
 * Tree row that ties one device signal, keyed by UnitId and TrainId, to its connection in the
 * parent DbAsuNodeTemplate. It carries stored read-only texts for the property grid: name, limits,
 * unit and connection scheme. Text, SignalText and Images are computed on every read by asking the
 * parent template for the connection. When the row has no template parent, or the template has no
 * matching connection, the signal text is empty, no images are shown and Text becomes the
 * localized "connection not found" message. The context menu offers only removal.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;
using System;
using System.Collections.Generic;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.ObjectLib.ASU.Db.Signals;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

/// <summary>
/// Постоянная связка сигналов со случаями шаблона узла АСУ.
/// </summary>
[ItemSerializable(Name = "AsuNodeTemplateSignal")]
public sealed class DbAsuNodeTemplateSignal: DbKitItem, ISignalTextRow
{
    /// <summary>
    /// The separator joins the connection title and the caption from ToSignalText. For example,
    /// title "A" and caption "B" give "A — B". An empty caption leaves just "A".
    /// </summary>
    private const string TextSeparator = " — ";
    /// <summary>
    /// All text fields start empty, and every setter passes its value through the null guard before
    /// storing it. So the grid and ToSignalText read non-null strings.
    /// </summary>
    private string _signalName = string.Empty;
    private string _lowerLimit = string.Empty;
    private string _upperLimit = string.Empty;
    private string _measureUnit = string.Empty;
    private string _connectionScheme = string.Empty;

    /// <summary>Код устройства, к которому относится сигнал.</summary>
    [DatabaseSerializable]
    public int UnitId { get; set; }

    /// <summary>Код сигнала устройства.</summary>
    [DatabaseSerializable]
    public int TrainId { get; set; }

    /// <summary>Наименование сигнала.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.НаименованиеТехнологическогоПараметра, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(2)]
    public string SignalName
    {
        get => _signalName;
        set
        {
            // The guard runs before the field is written, so a rejected null leaves the old value
            // in place. The other four setters follow the same pattern.
            Guard.ThrowIf.Argument.IsNull(value);
            _signalName = value;
        }
    }

    /// <summary>Нижний предел измерения.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.НижнийПределИзмерения, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(3)]
    public string LowerLimit
    {
        get => _lowerLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _lowerLimit = value;
        }
    }

    /// <summary>Верхний предел измерения.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.ВерхнийПределИзмерения, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(4)]
    public string UpperLimit
    {
        get => _upperLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _upperLimit = value;
        }
    }

    /// <summary>Единица измерения.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.ЕдиницаИзмерения, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(5)]
    public string MeasureUnit
    {
        get => _measureUnit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _measureUnit = value;
        }
    }

    /// <summary>Схема подключения.</summary>
    [DatabaseSerializable]
    [Property(Text = AsuDbLocalizationDictionary.СхемаПодключения, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(6)]
    public string ConnectionScheme
    {
        get => _connectionScheme;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value);
            _connectionScheme = value;
        }
    }

    /// <inheritdoc/>
    public override bool AllowExpand => false;

    /// <inheritdoc/>
    public override string Text => Signal is { } connection
        ? this.ToSignalText() is { Caption: { Length: > 0 } caption } ? SignalText + TextSeparator + caption : SignalText
        : LocalizationManagerExtension.GetLocalizedString<AsuDbLocalizationDictionary>(AsuDbLocalizationDictionary.ПодключениеНеНайдено);

    /// <inheritdoc/>
    public override IEnumerable<Enum> Images => Signal is { } connection ? connection.Connection.Images : Array.Empty<Enum>();

    /// <summary>Текст сигнала устройства.</summary>
    [Property(Text = AsuDbLocalizationDictionary.Сигнал, Category = PlatformLocalizationDictionary.Данные, ReadOnly = true)]
    [PropertyOrder(1)]
    public string SignalText => Signal is { } connection ? connection.Title : string.Empty;

    /// <inheritdoc/>
    public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
    {
        // Only a remove item is added. Unlike template units, a signal row offers no copy.
        var menuItems = new List<ContextMenuCommandItem>();
        AddRemoveMenuItem(isReadOnly, menuItems, PlatformLocalizationDictionary.Удалить);
        return menuItems;
    }

    /// <summary>Обновляет текст сигнала после смены случая шаблона.</summary>
    internal void RefreshText()
    {
        // Text and SignalText are derived from the parent's connection lookup and raise no change
        // of their own. Callers must invoke this after the template's connection changes, or the
        // tree and grid keep showing stale text.
        InvokePropertyChanged(nameof(Text));
        InvokePropertyChanged(nameof(SignalText));
    }

    /// <summary>Случай шаблона при наличии случая сигнала, иначе <see langword="null"/>.</summary>
    private AsuTemplateConnection? Signal => ParentKit is DbAsuNodeTemplate template
        ? template.SignalOf(UnitId, TrainId)
        : null;
};
