namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Utility class for rows implementing <see cref="ICatalogReference"/>.
/// </summary>
public static class CatalogReferences
{
    /// <summary>
    /// Determines if the row has reference to catalog or not.
    /// </summary>
    /// <param name="row">Row to examine.</param>
    /// <returns><code>true</code> if the row has a reference or <code>false</code> otherwise.</returns>
    public static bool RefersToCatalog(this ICatalogReference row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // An empty table name means no reference; CatalogId alone is never consulted.
        return row.CatalogTable.Length > 0;
    }

    /// <summary>
    /// Determines if the row has reference to catalog but no record in such catalog.
    /// </summary>
    /// <param name="row">Row to examine.</param>
    /// <returns><code>true</code> if the row has a reference but no record in catalog or <code>false</code> otherwise.</returns>
    public static bool IsLost(this ICatalogReference row)
    {
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // Lost means a table name is stored but no object is resolved, as when the catalog record
        // was removed.
        return row.RefersToCatalog() && row.CatalogObject == null;
    }

    /// <summary>
    /// Finds a reference record in application catalog.
    /// </summary>
    /// <remarks>This method does not change the value of row.</remarks>
    /// <param name="tables">Source data tables collection.</param>
    /// <param name="row">Row with the reference.</param>
    /// <returns>Found record in catalog or <code>null</code> if none found.</returns>
    public static IDbObject Find(this IDataTypedSourceCollection tables, ICatalogReference row)
    {
        Guard.ThrowIf.Argument.IsNull(tables, nameof(tables));
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        // Without a table name there is nothing to look up, so null is returned before the
        // collection is indexed.
        if (!row.RefersToCatalog())
            return null;
        // A missing table, a missing record or an object that is not an IDbObject all give null.
        return tables[row.CatalogTable]?.GetDataObject(row.CatalogId)?.Object as IDbObject;
    }

    /// <summary>
    /// Remembers currently assigned catalog reference value in the row.
    /// </summary>
    /// <param name="tables">Source data tables collection.</param>
    /// <param name="row">Row to write value to.</param>
    public static void Remember(this IDataTypedSourceCollection tables, ICatalogReference row)
    {
        Guard.ThrowIf.Argument.IsNull(tables, nameof(tables));
        Guard.ThrowIf.Argument.IsNull(row, nameof(row));
        var obj = row.CatalogObject;
        // With no resolved object the stored table and id stay as they are, so a lost reference
        // keeps its last values.
        if (obj == null)
            return;
        // The table is found by the object's runtime type, and its name is what RefersToCatalog
        // and IsRack compare against.
        row.CatalogTable = tables[obj.GetType()].Name;
        row.CatalogId = obj.DbId;
    }
}
