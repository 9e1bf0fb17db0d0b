namespace Eldeza.CadTableView;

/// <summary>
/// What a fill does to the table of a placed table's page.
/// </summary>
internal enum PlacedTablePageChange
{
    /// <summary>
    /// The table already shows the page where it stands.
    /// </summary>
    None,

    /// <summary>
    /// The table shows the page and is moved to the page's origin.
    /// </summary>
    Move,

    /// <summary>
    /// The table is rebuilt from the page's structure.
    /// </summary>
    Refill,

    /// <summary>
    /// A new table is made for the page.
    /// </summary>
    Create,
}
