namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Тип вентиляционной системы
    /// </summary>
    public enum VentilationSystemType
    {
        /// <summary>
        /// Приточная
        /// </summary>
        Supply = 0,

        /// <summary>
        /// Вытяжная
        /// </summary>
        Exhaust = 1,

        /// <summary>
        /// Подпора воздуха
        /// </summary>
        Injection = 2
    }
}
