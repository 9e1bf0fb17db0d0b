using Prisarix.OPS.Db.DbTables.BaseItems;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for distributed control system controller placed in project cabinet.
/// </summary>
[DataType(Name = "AsuCabinetController", Text = C.УстройстваШкафов, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuCabinetDevice : IDbIdProvider, ICatalogReference, IMarkedRow, ISpecificationRow
{
    // Never null: starts empty and the setter rejects null.
    private string _position = string.Empty;
    /// <summary>
    /// Designation of the device.
    /// </summary>
    [DataFieldPrimitive(Name = "Position", Text = PlatformLocalizationDictionary.RefNames, Main = true)]
    public string Position
    {
        get => _position;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _position = value;
        }
    }

    // Never null. Empty means the device has no catalog reference.
    private string _catalogTable = string.Empty;
    /// <summary>
    /// Refers to table where catalog record is drawn from.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> was null.</exception>
    [DataFieldPrimitive(Name = "CatalogTable", Text = C.ТаблицаКаталога)]
    public string CatalogTable
    {
        get => _catalogTable;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _catalogTable = value;
        }
    }

    /// <summary>
    /// Refers to a record in catalog.
    /// </summary>
    [DataFieldPrimitive(Name = "CatalogId", Text = C.ЗаписьКаталога)]
    public int CatalogId
    {
        get;
        set;
    }

    /// <summary>
    /// Referer record in catalog.
    /// </summary>
    public IDbObject CatalogObject
    {
        // Not a data field, so not stored; it is resolved from CatalogTable and CatalogId.
        get;
        set;
    }

    /// <summary>
    /// Referer record in catalog as <see cref="DbOpsDevice"/>. Or <code>null</code> if the record in catalog is something else.
    /// </summary>
    public DbOpsDevice CatalogDevice => CatalogObject as DbOpsDevice;

    /// <summary>
    /// Cabinet where the device is placed.
    /// </summary>
    [DataFieldParent(Name = "Cabinet", Text = C.Шкаф)]
    public DbAsuCabinet Cabinet { get; set; }

    /// <summary>
    /// Device number.
    /// </summary>
    [DataFieldPrimitive(Name = "MarkNumber", Text = C.НомерМаркировки)]
    public int MarkNumber { get; set; }

    // Never null: starts empty and the setter rejects null.
    private string _markedAs = string.Empty;
    /// <summary>
    /// Designation to use when marking it.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> was null.</exception>
    [DataFieldPrimitive(Name = "MarkedAs", Text = C.ОбозначениеПоМаске)]
    public string MarkedAs
    {
        get => _markedAs;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _markedAs = value;
        }
    }

    /// <summary>
    /// Order number of the device when sorting by it.
    /// </summary>
    [DataFieldPrimitive(Name = "SortOrder", Text = C.Порядок)]
    public int SortOrder { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "HostId", Text = C.Хозяин)]
    public int HostId { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "HostPortId", Text = C.ПортХозяина)]
    public int HostPortId { get; set; }

    /// <summary>
    /// Don't place the device to specification.
    /// </summary>
    [DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = C.НеВыводитьВСпецификацию)]
    public bool ExcludedFromSpecification { get; set; }

    public int DbId { get; set; }
    // Explicit implementation, so marking code reads and writes Position.
    string IMarkedRow.Designation
    {
        get => Position;
        set
        {
            // Checked here so the error names this value rather than Position's setter.
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            Position = value;
        }
    }
}
