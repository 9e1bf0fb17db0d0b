/*
 * Describes a terminal device catalogue record that adds no properties of its own to DbOpsDevice.
 * It supplies only its image and a static slot for the object passed to SetEmptyObject, which each
 * call overwrites.
 */
namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Оконечный прибор системы
/// </summary>
[ItemSerializable]
[DataType(
    Text = ObjectLibOpsLocalizationDictionary.Text40_DbTerminationSumsOPSDeviceTypeName,
    Name = "OpsBusEndDevice",
    Category = ObjectLibOpsLocalizationDictionary.Category1_ObjectLibOPSDataKits,
    ExceptApplication = new[] { ApplicationTypeEnum.BOM })]
public sealed class DbOpsBusEndDevice : DbOpsDevice, IShellable
{
    #region Implementation of IItemObject

    public override void SetEmptyObject(IDbObject emptyObject)
    {
        EmptyObjRef = emptyObject;
    }

    public override IEnumerable<Enum> Images
    {
        get
        {
            return
            [
                OpsImages.OpsImages.OPS_EndDevice
            ];
        }
    }
    #endregion

    public static IDbObject? EmptyObjRef { get; private set; }
}
