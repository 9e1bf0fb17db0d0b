namespace Prisarix.Reflection
{
    /// <summary>
    /// Общие категории свойств в окне свойств.
    /// </summary>
    public enum CategoryType
    {
        /// <summary>Геометрия</summary>
        Geometry,
        /// <summary>Компоновочные данные</summary>
        КомпоновочныеДанные
    }
}
