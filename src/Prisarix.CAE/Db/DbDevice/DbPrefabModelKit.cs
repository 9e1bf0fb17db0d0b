using Prisarix.Data;
using Prisarix.CAE.Db.Space;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.DbDevice
{
    /// <summary>
    /// Запись базы о сборочной единице (префабе): общий 3D-вид и пространство сборки.
    /// </summary>
    [DataType(Name = "PrefabModelKit")]
    public sealed class DbPrefabModelKit : DbObject
    {
        /// <summary>
        /// 3D-вид сборки
        /// </summary>
        public IDbGraphic? Db3dView { get; set; }

        /// <summary>
        /// Трансформация сборки в модели
        /// </summary>
        public ISpaceItemMatrix3d Transformation { get; set; } = new SpaceItemMatrix3d();

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Пустая сборка
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }
    }
}
