using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;

namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for project cabinet.
/// </summary>
[DataType(Name = "AsuCabinet", Text = C.ШкафыПроекта, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuCabinet : IDbIdProvider, ICatalogReference, IMarkedRow, ISpecificationRow
{
    // Starts empty rather than null, and the setter rejects null, so Position is never null.
    private string _position = string.Empty;
    /// <summary>
    /// Designation of the cabinet.
    /// </summary>
    [DataFieldPrimitive(Name = "Position", Text = C.ПозицияШкафа, Main = true)]
    public string Position
    {
        get => _position;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _position = value;
        }
    }

    /// <summary>
    /// System element using the cabinet.
    /// </summary>
    [DataFieldParent(Name = "Element", Text = C.ЭлементСистемы)]
    public DbAsuSystemElement Element { get; set; }

    /// <summary>
    /// Cabinet number.
    /// </summary>
    [DataFieldPrimitive(Name = "MarkNumber", Text = C.НомерМаркировки)]
    public int MarkNumber { get; set; }

    // Never null: starts empty and the setter rejects null.
    private string _markedAs = string.Empty;
    /// <summary>
    /// Designation to use when marking the cabinet.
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
    /// Order number of the cabinet when sorting by it.
    /// </summary>
    [DataFieldPrimitive(Name = "SortOrder", Text = C.Порядок)]
    public int SortOrder { get; set; }

    // Never null. Empty means no catalog reference, which CatalogReferences.RefersToCatalog relies
    // on.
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
        // Not a data field, so it is not stored with the row; CatalogTable and CatalogId hold the
        // persisted reference.
        get;
        set;
    }

    public IDbObject Enclosure
    {
        get
        {
            var obj = CatalogObject;
            // Only shell catalog objects count as an enclosure; anything else, including null,
            // gives null.
            if (obj is not (DbOpsShell or DbScsShellDistr))
                return default;
            return CatalogObject;
        }
    }

    // Null unless the catalog object is a distribution shell.
    public DbScsShellDistr Rack => CatalogObject as DbScsShellDistr;

    // A lost reference still counts as a rack when its stored table name equals RackTable, so the
    // kind survives a missing catalog record.
    public bool IsRack => CatalogObject is DbScsShellDistr || (CatalogReferences.IsLost(this) && CatalogTable == RackTable);

    /// <summary>
    /// View of unit numbering.
    /// </summary>
    [DataFieldPrimitive(Name = "UnitNumbering", Text = C.НумерацияЮнитов)]
    public AsuUnitNumbering UnitNumbering { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "PlateWidth", Text = C.ШиринаПанели)]
    public double PlateWidth { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "PlateHeight", Text = C.ВысотаПанели)]
    public double PlateHeight { get; set; }

    /// <summary>
    /// Don't put this cabinet in the specification.
    /// </summary>
    [DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = C.НеВыводитьВСпецификацию)]
    public bool ExcludedFromSpecification { get; set; }

    public int DbId { get; set; }
    // Explicit implementation, so marking code writes through to Position.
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

    // Must equal the table name that Remember stores for DbScsShellDistr objects, or lost racks
    // are not recognised.
    public const string RackTable = "ScsShellDistr";
}
