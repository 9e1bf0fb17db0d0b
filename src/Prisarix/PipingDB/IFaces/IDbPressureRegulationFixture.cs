using Prisarix.Data;

namespace Prisarix.PipingDB.IFaces
{
    /// <summary>
    /// Регулятор давления
    /// </summary>
    public interface IDbPressureRegulationFixture : IDbIdProvider
    {
        /// <summary>
        /// Минимальная настройка регулятора (м)
        /// </summary>
        double MinPreassure { get; }

        /// <summary>
        /// Максимальная настройка регулятора (м)
        /// </summary>
        double MaxPreassure { get; }

        /// <summary>
        /// Минимальный kv
        /// </summary>
        double MinKv { get; }

        /// <summary>
        /// Максимальный kv
        /// </summary>
        double MaxKv { get; }
    }
}
