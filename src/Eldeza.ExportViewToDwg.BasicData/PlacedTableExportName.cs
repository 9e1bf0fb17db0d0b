namespace Eldeza.ExportViewToDwg.BasicData;

/// <summary>
/// The name a placed table is exported and reported under: the product it comes from and the table.
/// </summary>
public sealed record PlacedTableExportName(string ProductName, string TableName)
{
    /// <summary>The name shown for the table: product and table name.</summary>
    public string DisplayName => $"{ProductName} - {TableName}";
}
