namespace Prisarix.CAE.Db.Space
{
    /// <summary>
    /// Запись базы с локальной трансформацией внутри сборочной единицы.
    /// </summary>
    public interface IPrefabProvider
    {
        /// <summary>
        /// Локальная трансформация записи в сборке
        /// </summary>
        ISpaceItemMatrix3d? PrefabTransformation { get; }
    }
}
