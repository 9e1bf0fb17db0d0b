using Eldeza.DataEnum;

namespace Eldeza.ModelsRepository.VentilationData
{
    /// <summary>
    /// Тип вентиляционной системы
    /// </summary>
    [DataEnum("441506A7-B8FA-4710-A3FF-1F6B1FF212D9", false)]
    public enum VentilationSystemType
    {
        /// <summary>
        /// Приточная
        /// </summary>
        [DataEnumConstantName(0)] Supply = 0,

        /// <summary>
        /// Вытяжная
        /// </summary>
        [DataEnumConstantName(1)] Exhaust = 1,

        /// <summary>
        /// Подпора воздуха
        /// </summary>
        [DataEnumConstantName(2)] Injection = 2
    }
}
