using Prisarix.Data;

namespace Prisarix.CAE.Db.DbMaterialSets
{
    /// <summary>
    /// Запись базы: Материал (комплектующее изделие) из набора материалов САПР.
    /// </summary>
    [DataType(Name = "CaeMaterialUtility", Text = "Материал (комплектующее изделие) из набора материалов САПР")]
    public sealed class DbCaeMaterialUtility : DbObject
    {
        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Пустая запись этого типа
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }
    }
}
