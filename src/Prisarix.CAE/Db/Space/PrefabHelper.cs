using Prisarix.CAE.Db.DbDevice;
using Prisarix.Data;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Общая логика записей, входящих в сборочную единицу: хранит локальную матрицу трансформации
    /// и выбирает 3D-вид и пространство с учётом сборки.
    /// </summary>
    public sealed class PrefabHelper
    {
        /// <summary>
        /// Текстовая форма локальной матрицы (16 чисел через точку с запятой)
        /// </summary>
        public string? PrefabMatrixStrData
        {
            get => this._prefabMatrixStrData;
            set
            {
                this._localPrefabTransformation = SpaceItemMatrix3d.Parse(value);
                this._prefabMatrixStrData = value;
            }
        }

        /// <summary>
        /// Локальная матрица трансформации записи в сборке
        /// </summary>
        public ISpaceItemMatrix3d LocalPrefabTransformation => this._localPrefabTransformation;

        /// <summary>
        /// 3D-вид записи: у записи в сборке — вид сборки, если он задан, иначе собственная графика.
        /// </summary>
        public IDbGraphic? Resolve3dView(IDbGraphic? ownGraphic, DbPrefabModelKit? prefab)
        {
            return prefab?.Db3dView ?? ownGraphic;
        }

        /// <summary>
        /// Пространство записи: для записи в сборке — её локальная трансформация, иначе null.
        /// </summary>
        public IDbSpace? GetSpace(IDbObject owner, DbPrefabModelKit? prefab)
        {
            Guard.ThrowIf.Argument.IsNull(owner, nameof(owner));
            return prefab is null ? null : new PrefabSpace(this._localPrefabTransformation);
        }

        /// <summary>
        /// Пространство записи внутри сборки
        /// </summary>
        private sealed class PrefabSpace : IDbSpace
        {
            public PrefabSpace(ISpaceItemMatrix3d transformation)
            {
                this.Transformation = transformation;
            }

            public ISpaceItemMatrix3d Transformation { get; }
        }

        private string? _prefabMatrixStrData;
        private SpaceItemMatrix3d _localPrefabTransformation = new();
    }
}
