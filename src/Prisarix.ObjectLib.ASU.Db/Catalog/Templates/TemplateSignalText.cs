namespace Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

using Signals;

/// <summary>
/// Словесное описание присоединения шаблона: о каком присоединении идёт речь
/// и что говорится о сигнале, идущем по нему.
/// </summary>
/// <param name="Signal">Присоединение, о котором говорится.</param>
/// <param name="Text">Описание присоединённого по нему сигнала.</param>
public readonly record struct TemplateSignalText(
    AsuTemplateConnection Signal,
    AsuSignalText Text);
