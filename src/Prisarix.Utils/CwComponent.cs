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
        /// Активирован ли компонент
        /// </summary>
        public bool IsActive { get; private set; }

        /// <summary>
        /// Активирует компонент после инициализации всех компонентов.
        /// </summary>
        public virtual void Activate()
        {
            this.IsActive = true;
        }
    }
}
