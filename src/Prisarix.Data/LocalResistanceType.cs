namespace Prisarix.Data
{
    /// <summary>
    /// Вид местного сопротивления арматуры.
    /// </summary>
    public enum LocalResistanceType
    {
        /// <summary>Постоянное сопротивление</summary>
        Constant,
        /// <summary>Переменное сопротивление (по пропускной способности Kvs)</summary>
        Variable
    }
}
