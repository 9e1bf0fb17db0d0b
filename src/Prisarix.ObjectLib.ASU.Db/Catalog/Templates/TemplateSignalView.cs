/*
 * Presents one connection of a template field device as editable signal fields: tag, lower and
 * upper limits, measure unit and connection scheme. Each getter reads the current AsuSignalText
 * from the owning template through TextOf. Each setter builds a new text with one part replaced
 * through With, passing null in the other positions, and stores it with SetText. Range fields go
 * through GiveRange, which rebuilds the range first and then the whole text. When the device's
 * parent is not a DbAsuNodeTemplate, reads return AsuSignalText.Empty and writes do nothing.
 */
namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

using CAE.Db;
using Localization;
using OPS.Db.DbTables.TrainDevices;
using Reflection;
using Signals;

/// <summary>
/// Описание сигнала в строке присоединения <see cref="DbAsuNodeTemplateFieldDevice"/>а шаблона:
/// параметры <see cref="AsuSignalText"/> открываются в свойствах строки
/// и записываются в шаблон, которому принадлежит прибор.
/// </summary>
public sealed class TemplateSignalView : DbMaterialSet.ViewItem, ISignalTextRow
{
    /// <summary>
    /// Together with _connection, this identifies the text entry inside the template.
    /// </summary>
    private readonly DbAsuNodeTemplateFieldDevice _unit;
    private readonly DbOpsTrainKitItem _connection;

    /// <summary>
    /// The base item is built on the connection, and both arguments are checked for null before
    /// they are stored.
    /// </summary>
    internal TemplateSignalView(DbAsuNodeTemplateFieldDevice unit, DbOpsTrainKitItem connection)
        : base(connection)
    {
        Guard.ThrowIf.Argument.IsNull(unit, nameof(unit));
        Guard.ThrowIf.Argument.IsNull(connection, nameof(connection));
        _unit = unit;
        _connection = connection;
    }

    /// <summary>
    /// Обозначение сигнала (тег).
    /// </summary>
    [PropertyOrder(1), Property(
        Text = AsuDbLocalizationDictionary.НаименованиеТехнологическогоПараметра,
        Category = AsuDbLocalizationDictionary.Сигнал)]
    public string SignalName
    {
        get => Given.Name;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // The name takes the first position of With; the connection scheme takes the third.
            Give(Given.With(value, null, null));
        }
    }

    /// <summary>
    /// Нижний предел измерения.
    /// </summary>
    [PropertyOrder(2), Property(
        Text = AsuDbLocalizationDictionary.НижнийПределИзмерения,
        Category = AsuDbLocalizationDictionary.Сигнал)]
    public string LowerLimit
    {
        get => Given.Range.LowerLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            // The lower limit is the first position of the range's With; the upper limit and
            // measure unit below take the second and third.
            GiveRange(Given.Range.With(value, null, null));
        }
    }

    /// <summary>
    /// Верхний предел измерения.
    /// </summary>
    [PropertyOrder(3), Property(
        Text = AsuDbLocalizationDictionary.ВерхнийПределИзмерения,
        Category = AsuDbLocalizationDictionary.Сигнал)]
    public string UpperLimit
    {
        get => Given.Range.UpperLimit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            GiveRange(Given.Range.With(null, value, null));
        }
    }

    /// <summary>
    /// Единица измерения.
    /// </summary>
    [PropertyOrder(4), Property(
        Text = AsuDbLocalizationDictionary.ЕдиницаИзмерения,
        Category = AsuDbLocalizationDictionary.Сигнал)]
    public string MeasureUnit
    {
        get => Given.Range.MeasureUnit;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            GiveRange(Given.Range.With(null, null, value));
        }
    }

    /// <summary>
    /// Схема подключения датчика или устройства.
    /// </summary>
    [PropertyOrder(5), Property(
        Text = AsuDbLocalizationDictionary.СхемаПодключения,
        Category = AsuDbLocalizationDictionary.Сигнал)]
    public string ConnectionScheme
    {
        get => Given.ConnectionScheme;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Give(Given.With(null, null, value));
        }
    }

    /// <summary>
    /// The parent is looked up on every access, so the row always follows the device's current
    /// parent.
    /// </summary>
    private DbAsuNodeTemplate? Template => _unit.Parent as DbAsuNodeTemplate;

    /// <summary>
    /// The text is never cached, so each setter builds on whatever the template holds at that
    /// moment.
    /// </summary>
    private AsuSignalText Given => Template?.TextOf(_unit, _connection) ?? AsuSignalText.Empty;

    /// <summary>
    /// When there is no template, the null-conditional call skips the write and the edit is lost.
    /// </summary>
    private void Give(AsuSignalText text) => Template?.SetText(_unit, _connection, text);

    /// <summary>
    /// The range takes the second position of the text's With.
    /// </summary>
    private void GiveRange(AsuSignalRange range) => Give(Given.With(null, range, null));
}
