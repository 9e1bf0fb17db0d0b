namespace Prisarix.Utils
{
    /// <summary>
    /// Компонент платформы: создаётся при загрузке модуля, затем инициализируется и активируется.
    /// </summary>
    public abstract class CwComponent
    {
        /// <summary>
        /// Инициализирует компонент после создания.
        /// </summary>
        public abstract void Initialize();

        /// <summary>
        /// Активирует компонент после инициализации всех компонентов.
        /// </summary>
        public abstract void Activate();
    }
}
