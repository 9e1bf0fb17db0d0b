using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Формирует документ Word из шаблона (Open XML).
/// </summary>
internal sealed class WordReportSession : IWordReportSession
{
    private readonly WordprocessingDocument _document;

    private WordReportSession(WordprocessingDocument document)
    {
        _document = document;
    }

    /// <summary>
    /// Создает документ <paramref name="pathToDestination" /> как копию шаблона и открывает для него сессию.
    /// </summary>
    /// <param name="pathToDestination"> Путь к создаваемому документу; существующий файл заменяется. </param>
    /// <param name="pathToTemplate"> Путь к шаблону (.dotx или .docx). </param>
    /// <exception cref="ArgumentNullException"> Any argument is null. </exception>
    public static IWordReportSession CreateSession(string pathToDestination,
                                                   string pathToTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(pathToTemplate);
        Guard.ThrowIf.Argument.IsNull(pathToDestination);

        // The template is copied, so it stays unchanged; a template copy becomes a document.
        File.Copy(pathToTemplate, pathToDestination, overwrite: true);
        WordprocessingDocument document = WordprocessingDocument.Open(pathToDestination, isEditable: true);

        if (document.DocumentType != WordprocessingDocumentType.Document)
            document.ChangeDocumentType(WordprocessingDocumentType.Document);

        return new WordReportSession(document);
    }

    /// <summary>
    /// Возвращает заголовок шаблона из свойств файла или пустую строку, если заголовка или файла нет.
    /// </summary>
    /// <param name="pathToTemplate"> Путь к шаблону. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="pathToTemplate" /> is null. </exception>
    public static string GetWordTemplateTitleOrEmpty(string pathToTemplate)
    {
        Guard.ThrowIf.Argument.IsNull(pathToTemplate);

        if (!File.Exists(pathToTemplate))
            return string.Empty;

        using WordprocessingDocument template = WordprocessingDocument.Open(pathToTemplate, isEditable: false);

        return template.PackageProperties.Title ?? string.Empty;
    }

    /// <inheritdoc />
    public void SetCustomProperties(Dictionary<string, string> customProperties)
    {
        Guard.ThrowIf.Argument.IsNull(customProperties);

        // A document without a main part has nothing to set; filling its table then reports it.
        if (!CustomPropertiesSetter.TryCreateCustomPropertiesSetter(_document, out CustomPropertiesSetter? setter))
            return;

        foreach (KeyValuePair<string, string> property in customProperties)
            setter.SetCustomProperty(property.Key, property.Value);
    }

    /// <summary>
    /// The first row of the document's first table is its header; the second is the pattern
    /// each data row is cloned from, and rows after it stay after the data. Cells are filled
    /// with the displayed columns in order; columns beyond the pattern's cells are not written.
    /// </summary>
    public void FillTable(DataTable dataTable,
                          Predicate<string> isColumnDisplayed)
    {
        Guard.ThrowIf.Argument.IsNull(isColumnDisplayed);
        Guard.ThrowIf.Argument.IsNull(dataTable);

        Table table = _document.MainDocumentPart?.Document?.Body?.Descendants<Table>().FirstOrDefault()
                      ?? throw new ReportSessionException(ReportGeneratingResult.TemplateDoesNotContainAnyTables);

        TableRow patternRow = table.Elements<TableRow>().Skip(1).FirstOrDefault()
                              ?? throw new ReportSessionException(ReportGeneratingResult.FirstTableOfTemplateDoesNotContainEnoughRows);

        ReadOnlyList<string> columns = dataTable.GetDisplayableColumns(isColumnDisplayed);

        foreach (DataRow dataRow in dataTable.Rows)
        {
            TableRow row = (TableRow)patternRow.CloneNode(deep: true);
            List<TableCell> cells = row.Elements<TableCell>().ToList();

            for (int i = 0; i < columns.Count && i < cells.Count; i++)
                SetCellText(cells[i], Convert.ToString(dataRow[columns[i]], CultureInfo.CurrentCulture) ?? string.Empty);

            patternRow.InsertBeforeSelf(row);
        }

        patternRow.Remove();
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _document.Dispose();
    }

    private static void SetCellText(TableCell cell,
                                    string text)
    {
        // The cell keeps its first paragraph and the formatting of that paragraph's first run.
        Paragraph paragraph = cell.Elements<Paragraph>().FirstOrDefault() ?? cell.AppendChild(new Paragraph());

        foreach (Paragraph other in cell.Elements<Paragraph>().Skip(1).ToList())
            other.Remove();

        RunProperties? runProperties = paragraph.Elements<Run>().FirstOrDefault()?.RunProperties?.CloneNode(deep: true) as RunProperties;
        paragraph.RemoveAllChildren<Run>();

        Run run = new Run(new Text(text) { Space = SpaceProcessingModeValues.Preserve });

        if (runProperties != null)
            run.PrependChild(runProperties);

        paragraph.AppendChild(run);
    }
}
