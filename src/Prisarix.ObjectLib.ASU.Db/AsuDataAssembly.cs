namespace Prisarix.ObjectLib.ASU.Db
{
    /// <summary>
    /// Точка доступа к сборке данных библиотеки ASU.
    /// </summary>
    public static class AsuDataAssembly
    {
        /// <summary>
        /// Сборка данных библиотеки ASU.
        /// </summary>
        public static System.Reflection.Assembly Assembly => typeof(AsuDataAssembly).Assembly;
    }
}
