/*
 * Describes a junction box catalogue record whose only own property is a contact pair count, which
 * stays positive. DbOpsBoxTypeConverter, named in the attribute, fills this type's records from
 * older DbOpsCommutationDevice records. SetEmptyObject keeps its argument in a static property
 * shared by all instances.
 */
namespace Prisarix.OPS.Db.DbTables.DbObjects;

/// <summary>
/// Распаечная коробка.
/// </summary>
[DbConverter(typeof(DbOpsBoxTypeConverter))]
[ItemSerializable]
[DataType(
    Name = "DbOpsBox",
    Text = ObjectLibOpsLocalizationDictionary.Text32_DbOpsBoxTypeName,
    Category = ObjectLibOpsLocalizationDictionary.Category1_ObjectLibOPSDataKits,
    ExceptApplication = new[] { ApplicationTypeEnum.BOM })]
public sealed class DbOpsBox : DbOpsDevice, IShellable, IDbBoxObject
{
    private int _contactPairCount = 10;

    #region IDbBoxObject

    [PropertyOrder(202)]
    [DataFieldPrimitive(
        Text = ObjectLibOpsLocalizationDictionary.Text38_DbOpsBoxContactCount,
        Description = ObjectLibOpsLocalizationDictionary.Text39_DbOPSBoxContactCountDescription,
        Category = PlatformLocalizationDictionary.Category7_Catalogue,
        DefaultValue = 10)]
    public int ContactPairCount
    {
        get { return _contactPairCount; }
        set
        {
            // Zero and negative values are ignored rather than clamped, so setting 0 on a new box
            // keeps the default of 10.
            if (value <= 0)
                return;

            _contactPairCount = value;
        }
    }
    #endregion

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
                OpsImages.OpsImages.OPS_Box
            ];
        }
    }

    public static IDbObject? EmptyObjRef { get; private set; }
}
