namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for a cable line of a device.
/// </summary>
[DataType(Name = "AsuCableLine", Text = C.ЛинииКабелей, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuCableLine : IDbIdProvider, ICatalogReference, ISpecificationRow
{
    /// <summary>
    /// Device which owns the line.
    /// </summary>
    [DataFieldParent(Name = "Device", Text = C.УстройствоШкафа)]
    public DbAsuCabinetDevice Device { get; set; }

    /// <summary>
    /// Node which the line belongs to.
    /// </summary>
    [DataFieldParent(Name = "Node", Text = C.Комплекс)]
    public DbAsuNodeInstance Node { get; set; }

    /// <summary>
    /// Position of the line in node.
    /// </summary>
    [DataFieldPrimitive(Name = "UnitId", Text = C.НомерПозицииВКомплексе)]
    public int UnitId { get; set; }

    /// <summary>
    /// Link which the line belongs to.
    /// </summary>
    [DataFieldParent(Name = "Link", Text = C.СвязьУстройств)]
    public DbAsuDeviceLink Link { get; set; }

    /// <summary>
    /// Port identifier.
    /// </summary>
    [DataFieldPrimitive(Name = "PortId", Text = C.Порт, Main = true)]
    public int PortId { get; set; }

    // Never null. Empty means the line has no catalog reference.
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

    // Never null: starts empty and the setter rejects null, so empty means no manual marking.
    private string _marking = string.Empty;
    /// <summary>
    /// Manually assigned marking of the line.
    /// </summary>
    /// <exception cref="ArgumentNullException"><paramref name="value"/> was null.</exception>
    [DataFieldPrimitive(Name = "Marking", Text = C.МаркировкаЛинии)]
    public string Marking
    {
        get => _marking;
        set
        {
            Guard.ThrowIf.Argument.IsNull(value, nameof(value));
            _marking = value;
        }
    }

    /// <summary>
    /// Don't add the line to specification.
    /// </summary>
    [DataFieldPrimitive(Name = "ExcludedFromSpecification", Text = C.НеВыводитьВСпецификацию)]
    public bool ExcludedFromSpecification { get; set; }

    // Identity used by the data layer; PortId is the main field shown for the row.
    public int DbId { get; set; }
}
