namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// Database row for connection between two project nodes.
/// </summary>
[DataType(Name = "AsuDeviceLink", Text = C.СвязиУстройств, Visible = false, Application = new[] { Prisarix.Studio.ApplicationTypeEnum.Designer })]
public sealed class DbAsuDeviceLink : IDbIdProvider
{
    /// <summary>
    /// Host device.
    /// </summary>
    [DataFieldParent(Name = "FirstDevice", Text = C.ПервоеУстройство)]
    public DbAsuCabinetDevice FirstDevice { get; set; }

    /// <summary>
    /// Host node.
    /// </summary>
    [DataFieldParent(Name = "FirstNode", Text = C.КомплексПервогоУстройства)]
    public DbAsuNodeInstance FirstNode { get; set; }

    /// <summary>
    /// Connections position of host device.
    /// </summary>
    [DataFieldPrimitive(Name = "FirstUnitId", Text = C.ПозицияПервогоУстройства)]
    public int FirstUnitId { get; set; }

    /// <summary>
    /// Host connector number.
    /// </summary>
    [DataFieldPrimitive(Name = "FirstSlotId", Text = C.ПодключениеПервогоУстройства, Main = true)]
    public int FirstSlotId { get; set; }

    /// <summary>
    /// Client device.
    /// </summary>
    [DataFieldParent(Name = "SecondDevice", Text = C.ВтороеУстройство)]
    public DbAsuCabinetDevice SecondDevice { get; set; }

    /// <summary>
    /// Client node.
    /// </summary>
    [DataFieldParent(Name = "SecondNode", Text = C.КомплексВторогоУстройства)]
    public DbAsuNodeInstance SecondNode { get; set; }

    /// <summary>
    /// Connections position of client device.
    /// </summary>
    [DataFieldPrimitive(Name = "SecondUnitId", Text = C.ПозицияВторогоУстройства)]
    public int SecondUnitId { get; set; }

    /// <summary>
    /// Client connector number.
    /// </summary>
    [DataFieldPrimitive(Name = "SecondSlotId", Text = C.ПодключениеВторогоУстройства)]
    public int SecondSlotId { get; set; }

    // Identity used by the data layer; cables and cable lines refer to this row through their Link
    // field.
    public int DbId { get; set; }
}
