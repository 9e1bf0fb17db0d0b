using Prisarix.Data;

namespace Prisarix.CAE.Db.DbMaterialSets
{
    /// <summary>
    /// Запись базы: Набор материалов САПР.
    /// </summary>
    [DataType(Name = "CaeMaterialUtilitySet", Text = "Набор материалов САПР")]
    public sealed class DbCaeMaterialUtilitySet : DbObject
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
