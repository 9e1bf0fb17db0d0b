namespace Prisarix.Heating.DB.DbObjects
{
    /// <summary>
    /// Вид отопительного прибора.
    /// </summary>
    public enum RadiatorType
    {
        /// <summary>Радиатор</summary>
        Radiator,
        /// <summary>Секционный радиатор</summary>
        Section,
        /// <summary>Конвектор</summary>
        Convector
    }
}
