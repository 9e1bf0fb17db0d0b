namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for placement of node equipment in a cabinet.
/// </summary>
[DataType(Name = "AsuCabinetPlacement", Text = C.РазмещенияВШкафах, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuCabinetPlacement : IDbIdProvider, ICatalogReference, ISpecificationRow
{
    /// <summary>
    /// Installation cabinet.
    /// </summary>
    [DataFieldParent(Name = "Cabinet", Text = C.Шкаф)]
    public DbAsuCabinet Cabinet { get; set; }

    /// <summary>
    /// Placement kind.
    /// </summary>
    [DataFieldPrimitive(Name = "Kind", Text = C.ВидЧасти, Main = true)]
    public AsuPlacementKind Kind { get; set; }

    /// <summary>
    /// Placement surface.
    /// </summary>
    [DataFieldPrimitive(Name = "Surface", Text = C.Поверхность)]
    public AsuPlacementSurface Surface { get; set; }

    /// <summary>
    /// Cabinet device. For <see cref="AsuPlacementKind.Node"/> placement kind only.
    /// </summary>
    [DataFieldParent(Name = "Device", Text = C.УстройствоШкафа)]
    public DbAsuCabinetDevice Device { get; set; }

    /// <summary>
    /// Instance of device node description. For != <see cref="AsuPlacementKind.Node"/> placement kinds only.
    /// </summary>
    [DataFieldParent(Name = "Node", Text = C.Комплекс)]
    public DbAsuNodeInstance Node { get; set; }

    /// <summary>
    /// Unit identifier of node equipment corresponding to placenment kind. 0 if not specified/
    /// </summary>
    [DataFieldPrimitive(Name = "UnitId", Text = C.НомерПозицииВКомплексе)]
    public int UnitId { get; set; }

    /// <summary>
    /// Function assigned to a port used by the installation.
    /// </summary>
    [DataFieldParent(Name = "Action", Text = C.ФункциональныйПризнак)]
    public DbAsuSignalAction Action { get; set; }

    // Never null. Empty means the placement has no catalog reference.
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
        // Not a data field, so not stored; CatalogTable and CatalogId keep the reference.
        get;
        set;
    }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "RailId", Text = C.Рейка)]
    public int RailId { get; set; }

    /// <summary>
    /// Installation horizontal coordinate in mm.
    /// </summary>
    [DataFieldPrimitive(Name = "X", Text = C.КоординатаX)]
    public double X { get; set; }

    /// <summary>
    /// Installation vertical coordinate in mm.
    /// </summary>
    [DataFieldPrimitive(Name = "Y", Text = C.КоординатаY)]
    public double Y { get; set; }

    /// <summary>
    /// Rack unit of installation. 0 if unused.
    /// </summary>
    [DataFieldPrimitive(Name = "RackUnit", Text = C.ЮнитСтойки)]
    public int RackUnit { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "DepthShift", Text = C.СдвигПоГлубине)]
    public double DepthShift { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "Length", Text = C.Длина)]
    public double Length { get; set; }

    /// <summary>
    /// Untouchable.
    /// </summary>
    [DataFieldPrimitive(Name = "Vertical", Text = C.Вертикально)]
    public bool Vertical { get; set; }

    /// <summary>
    /// Order number of the installation when sorting by it.
    /// </summary>
    [DataFieldPrimitive(Name = "SortOrder", Text = C.Порядок)]
    public int SortOrder { get; set; }

    /// <summary>
    /// Don't put this installation in the specification.
    /// </summary>
    [DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = C.НеВыводитьВСпецификацию)]
    public bool ExcludedFromSpecification { get; set; }

    // Identity used by the data layer; the other rows here refer to placements through their own
    // parent fields.
    public int DbId { get; set; }
}
