/*
 * Writes Word and Excel reports from a small DataTable into a temporary folder and reads them back
 * with the OpenXML SDK. The Word tests build a .dotx template in code: its paragraphs hold
 * plain-text names or DOCPROPERTY fields to be replaced, and its first table supplies a header row
 * and a pattern row that the generator fills once per data row. The column filter passed to each
 * call decides which DataTable columns are written. The failure cases check the result codes for a
 * template with no table, with too few rows, or missing, and Dispose deletes the folder after each
 * test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml.Wordprocessing;
using Eldeza.Localization;
using Eldeza.ReportGenerator;
using Prisarix.Common.Logging;
using Xunit;
using WordRun = DocumentFormat.OpenXml.Wordprocessing.Run;
using WordTable = DocumentFormat.OpenXml.Wordprocessing.Table;
using WordText = DocumentFormat.OpenXml.Wordprocessing.Text;

namespace Eldeza.Core.Tests;

/// <summary>
/// Word and Excel reports written by Eldeza.ReportGenerator's generators from a template and a table, read back.
/// </summary>
public sealed class ReportGeneratorTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test writes into its own folder.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("eldeza-reports-").FullName;

    [Fact]
    public void A_word_report_is_written_from_the_template_with_its_properties_and_the_table_rows()
    {
        // A header row and an empty pattern row; the data rows are expected to take the pattern
        // row's place.
        string template = WriteTemplate(new TableRow(Cell("Name"), Cell("Count")), new TableRow(Cell(""), Cell("")));
        string report = Path.Combine(_folder, "report.docx");

        // The filter rejects Hidden, so only Name and Count go into the report.
        ReportGeneratingResult result = new ConcurrentWordReportGenerator(new NoLogger()).TryGenerateWord(
            report, Table(), new TemplateData(template, new Dictionary<string, string> { ["DEVELOPER"] = "Ivanov", ["DOCUMENT_TITLE"] = "Spec" }),
            column => column != "Hidden");

        Assert.Equal(ReportGeneratingResult.Ok, result);
        using WordprocessingDocument document = WordprocessingDocument.Open(report, false);
        Assert.Equal(WordprocessingDocumentType.Document, document.DocumentType);
        Body body = document.MainDocumentPart!.Document!.Body!;
        // The plain word DEVELOPER and the DOCUMENT_TITLE field are both expected to be replaced
        // by their values, with the surrounding text kept.
        Assert.Equal(["By Ivanov", "Title Spec"], body.Elements<Paragraph>().Select(paragraph => paragraph.InnerText));
        // The header comes first, then one row per data row in table order; the Hidden values x
        // and y and the empty pattern row do not appear.
        Assert.Equal(["NameCount", "Duct2", "Fan1"], body.Elements<WordTable>().Single().Elements<TableRow>().Select(row => row.InnerText));
    }

    [Fact]
    public void Every_field_of_a_property_in_a_paragraph_takes_its_value()
    {
        string template = Path.Combine(_folder, "template.dotx");
        // Two identical DOCPROPERTY fields in one paragraph, with literal text between them.
        using (WordprocessingDocument created = WordprocessingDocument.Create(template, WordprocessingDocumentType.Template))
        {
            created.AddMainDocumentPart().Document = new Document(new Body(
                new Paragraph(new SimpleField { Instruction = " DOCPROPERTY  DOCUMENT_TITLE " }, new WordRun(new WordText(" / ")),
                              new SimpleField { Instruction = " DOCPROPERTY  DOCUMENT_TITLE " }),
                new WordTable(new TableRow(Cell("Name")), new TableRow(Cell("")))));
        }
        string report = Path.Combine(_folder, "report.docx");

        Assert.Equal(ReportGeneratingResult.Ok, new ConcurrentWordReportGenerator(new NoLogger()).TryGenerateWord(
            report, Table(), new TemplateData(template, new Dictionary<string, string> { ["DOCUMENT_TITLE"] = "Spec" }), column => column == "Name"));

        using WordprocessingDocument document = WordprocessingDocument.Open(report, false);
        // Both fields take the value, and the text between them is unchanged.
        Assert.Equal("Spec / Spec", document.MainDocumentPart!.Document!.Body!.Elements<Paragraph>().First().InnerText);
    }

    [Fact]
    public void A_property_in_a_paragraph_with_a_tab_and_a_hyperlink_leaves_them_in_their_places()
    {
        string template = Path.Combine(_folder, "template.dotx");
        using (WordprocessingDocument created = WordprocessingDocument.Create(template, WordprocessingDocumentType.Template))
        {
            // "By", a tab and the property name share one run, and a hyperlink run follows in the
            // same paragraph.
            created.AddMainDocumentPart().Document = new Document(new Body(
                new Paragraph(new WordRun(new WordText("By"), new TabChar(), new WordText("DEVELOPER")),
                              new DocumentFormat.OpenXml.Wordprocessing.Hyperlink(new WordRun(new WordText(" site"))) { Anchor = "top" }),
                new WordTable(new TableRow(Cell("Name")), new TableRow(Cell("")))));
        }
        string report = Path.Combine(_folder, "report.docx");

        Assert.Equal(ReportGeneratingResult.Ok, new ConcurrentWordReportGenerator(new NoLogger()).TryGenerateWord(
            report, Table(), new TemplateData(template, new Dictionary<string, string> { ["DEVELOPER"] = "Ivanov" }), column => column == "Name"));

        using WordprocessingDocument document = WordprocessingDocument.Open(report, false);
        Paragraph paragraph = document.MainDocumentPart!.Document!.Body!.Elements<Paragraph>().First();
        // Walks the paragraph in document order, writing a tab as \t and a text element as its
        // text; other elements give null, which Concat treats as empty.
        Assert.Equal("By\tIvanov site", string.Concat(paragraph.Descendants().Select(element => element is TabChar ? "\t" : (element as WordText)?.Text)));
    }

    [Fact]
    public void An_excel_report_holds_the_displayed_columns_header_and_the_table_rows()
    {
        string report = Path.Combine(_folder, "report.xlsx");

        // The Excel generator takes no template and writes the displayed columns directly.
        Assert.Equal(ReportGeneratingResult.Ok, new ConcurrentExcelReportGenerator(new NoLogger()).TryGenerateExcel(report, Table(), column => column != "Hidden"));

        using SpreadsheetDocument workbook = SpreadsheetDocument.Open(report, false);
        Worksheet sheet = workbook.WorkbookPart!.WorksheetParts.Single().Worksheet!;
        // The first sheet row is the header of the displayed columns, followed by one row per data
        // row with Count read back as 2 and 1.
        Assert.Equal(["Name|Count", "Duct|2", "Fan|1"], sheet.Descendants<Row>().Select(row => string.Join("|", row.Elements<Cell>().Select(cell => cell.InnerText))));
    }

    [Theory]
    [InlineData(0, ReportGeneratingResult.TemplateDoesNotContainAnyTables)]
    [InlineData(1, ReportGeneratingResult.FirstTableOfTemplateDoesNotContainEnoughRows)]
    public void A_template_without_a_table_or_a_pattern_row_is_reported(int rows, ReportGeneratingResult expected)
    {
        // rows = 0 leaves the template without any table, and rows = 1 gives a table with a header
        // but no pattern row.
        string template = WriteTemplate(Enumerable.Range(0, rows).Select(_ => new TableRow(Cell("Name"))).ToArray());

        Assert.Equal(expected, new ConcurrentWordReportGenerator(new NoLogger()).TryGenerateWord(
            Path.Combine(_folder, "report.docx"), Table(), new TemplateData(template, new Dictionary<string, string>()), _ => true));
    }

    [Fact]
    public void A_missing_template_is_reported_with_its_localized_text()
    {
        ReportGeneratingResult result = new ConcurrentWordReportGenerator(new NoLogger()).TryGenerateWord(
            Path.Combine(_folder, "report.docx"), Table(), new TemplateData(Path.Combine(_folder, "none.dotx"), new Dictionary<string, string>()), _ => true);

        // The result code is passed through the localized enum converter, and the expected string
        // is its text for a missing template.
        Assert.Equal("Файл шаблона не найден. По пути указана ошибка.", new ConcurrentLocalizedEnumConverter<ReportGeneratingResult>().Convert(result));
    }

    /// <summary>
    /// Recursive, because the folder still holds the templates and reports.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, recursive: true);

    /// <summary>
    /// Hidden sits between Name and Count, so the filter has to drop a column in the middle; Count
    /// is typed int.
    /// </summary>
    private static DataTable Table()
    {
        var table = new DataTable();
        table.Columns.Add("Name");
        table.Columns.Add("Hidden");
        table.Columns.Add("Count", typeof(int));
        table.Rows.Add("Duct", "x", 2);
        table.Rows.Add("Fan", "y", 1);
        return table;
    }

    /// <summary>
    /// One paragraph with one run of text; an empty text makes an empty pattern cell.
    /// </summary>
    private static TableCell Cell(string text) => new(new Paragraph(new WordRun(new WordText(text))));

    /// <summary>
    /// A .dotx whose body has the developer's name as text, the title as a DOCPROPERTY field and, when rows are given, a table.
    /// </summary>
    private string WriteTemplate(params TableRow[] rows)
    {
        string path = Path.Combine(_folder, "template.dotx");
        using WordprocessingDocument template = WordprocessingDocument.Create(path, WordprocessingDocumentType.Template);
        // The first paragraph names the property as plain text, and the second holds literal text
        // followed by a DOCPROPERTY field.
        var body = new Body(new Paragraph(new WordRun(new WordText("By DEVELOPER"))),
                            new Paragraph(new WordRun(new WordText("Title ")), new SimpleField { Instruction = " DOCPROPERTY  DOCUMENT_TITLE " }));
        // With no rows the body has no table at all, which is the case the theory's first row
        // reports.
        if (rows.Length > 0)
            body.AppendChild(new WordTable(rows));
        template.AddMainDocumentPart().Document = new Document(body);
        return path;
    }

    /// <summary>
    /// Drops every message, so the generators can run without log output.
    /// </summary>
    private sealed class NoLogger : ILogger
    {
        public void Log(LogEventLevel level, string message) { }
        public void Log<T>(LogEventLevel level, string format, T parameter) { }
        public void Log<T1, T2>(LogEventLevel level, string format, T1 parameter1, T2 parameter2) { }
        public void Log<T1, T2, T3>(LogEventLevel level, string format, T1 parameter1, T2 parameter2, T3 parameter3) { }
        public void Log(LogEventLevel level, string format, params object[] parameters) { }
    }
}
