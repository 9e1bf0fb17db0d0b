namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы об арматуре с местным сопротивлением.
    /// </summary>
    public interface IDbFixture
    {
        /// <summary>
        /// Вид местного сопротивления (постоянное или переменное)
        /// </summary>
        LocalResistanceType LocalResistanceType { get; }

        /// <summary>
        /// Способ задания постоянного местного сопротивления
        /// </summary>
        LocalResistanceSetupType LocalResistanceSetupType { get; }
    }
}
