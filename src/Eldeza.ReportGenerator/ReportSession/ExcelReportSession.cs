using System;
using System.Data;
using System.Globalization;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.ReportGenerator.ReportSession;

/// <summary>
/// Формирует книгу Excel (Open XML).
/// </summary>
internal sealed class ExcelReportSession : IExcelReportSession
{
    /// <summary>
    /// The name Excel gives the first sheet of a new workbook.
    /// </summary>
    private const string SheetName = "Sheet1";

    private readonly SpreadsheetDocument _document;

    private ExcelReportSession(SpreadsheetDocument document)
    {
        _document = document;
    }

    /// <summary>
    /// Создает книгу <paramref name="pathToDestination" /> и открывает для нее сессию.
    /// </summary>
    /// <param name="pathToDestination"> Путь к создаваемой книге; существующий файл заменяется. </param>
    /// <exception cref="ArgumentNullException"> <paramref name="pathToDestination" /> is null. </exception>
    public static IExcelReportSession CreateSession(string pathToDestination)
    {
        Guard.ThrowIf.Argument.IsNull(pathToDestination);

        return new ExcelReportSession(SpreadsheetDocument.Create(pathToDestination, SpreadsheetDocumentType.Workbook));
    }

    /// <inheritdoc />
    public void FillWorkbook(DataTable dataTable,
                             Predicate<string> isColumnDisplayed)
    {
        Guard.ThrowIf.Argument.IsNull(isColumnDisplayed);
        Guard.ThrowIf.Argument.IsNull(dataTable);

        ReadOnlyList<string> columns = dataTable.GetDisplayableColumns(isColumnDisplayed);

        // The header shows each column's caption, which is its name unless the table sets one.
        SheetData sheetData = new SheetData(CreateRow(columns, column => dataTable.Columns[column]!.Caption));

        foreach (DataRow dataRow in dataTable.Rows)
            sheetData.AppendChild(CreateRow(columns, column => dataRow[column]));

        WorkbookPart workbookPart = _document.AddWorkbookPart();
        WorksheetPart worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
        worksheetPart.Worksheet = new Worksheet(sheetData);
        workbookPart.Workbook = new Workbook(new Sheets(new Sheet
                                                        {
                                                            Id = workbookPart.GetIdOfPart(worksheetPart),
                                                            SheetId = 1,
                                                            Name = SheetName
                                                        }));
    }

    /// <inheritdoc />
    public void Dispose()
    {
        _document.Dispose();
    }

    private static Row CreateRow(ReadOnlyList<string> columns,
                                 Func<string, object> valueOf)
    {
        Row row = new Row();

        foreach (string column in columns)
            row.AppendChild(CreateCell(valueOf(column)));

        return row;
    }

    private static Cell CreateCell(object value)
    {
        // Numbers stay numbers in the workbook; everything else is written as text.
        if (value is sbyte or byte or short or ushort or int or uint or long or ulong or float or double or decimal)
        {
            return new Cell
                   {
                       DataType = CellValues.Number,
                       CellValue = new CellValue(Convert.ToString(value, CultureInfo.InvariantCulture)!)
                   };
        }

        return new Cell
               {
                   DataType = CellValues.InlineString,
                   InlineString = new InlineString(new Text(Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty))
               };
    }
}
