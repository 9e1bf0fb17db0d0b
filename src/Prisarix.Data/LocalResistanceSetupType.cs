namespace Prisarix.Data
{
    /// <summary>
    /// Способ задания постоянного местного сопротивления арматуры.
    /// </summary>
    public enum LocalResistanceSetupType
    {
        /// <summary>Коэффициентом местного сопротивления</summary>
        LocalResistanceCoefficient,
        /// <summary>Пропускной способностью Kvs</summary>
        Kvs
    }
}
