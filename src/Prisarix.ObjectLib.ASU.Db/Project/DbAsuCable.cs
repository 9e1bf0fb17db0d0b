namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for a cable.
/// </summary>
[DataType(Name = "AsuCable", Text = C.Кабели, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuCable : IDbIdProvider
{
    /// <summary>
    /// Node which the cable belongs to.
    /// </summary>
    [DataFieldParent(Name = "Node", Text = C.Комплекс)]
    public DbAsuNodeInstance Node { get; set; }

    /// <summary>
    /// Position of the cable in node.
    /// </summary>
    [DataFieldPrimitive(Name = "UnitId", Text = C.НомерПозицииВКомплексе, Main = true)]
    public int UnitId { get; set; }

    /// <summary>
    /// Wire train identifier.
    /// </summary>
    [DataFieldPrimitive(Name = "TrainId", Text = C.НомерПодключенияВПриборе)]
    public int TrainId { get; set; }

    /// <summary>
    /// Link which the cable belongs to.
    /// </summary>
    [DataFieldParent(Name = "Link", Text = C.СвязьУстройств)]
    public DbAsuDeviceLink Link { get; set; }

    /// <summary>
    /// Manual length in meters.
    /// </summary>
    [DataFieldPrimitive(Name = "Length", Text = C.ДлинаВручную)]
    public double Length { get; set; }

    /// <summary>
    /// Don't keep length up-to date with corresponding device link.
    /// </summary>
    [DataFieldPrimitive(Name = "LengthFixed", Text = C.ТолькоВручную)]
    public bool LengthFixed { get; set; }

    // Identity used by the data layer; UnitId is the main field shown for the row.
    public int DbId { get; set; }
}
