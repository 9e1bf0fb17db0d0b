namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы об устройстве, подключаемом к трубе заданного диаметра.
    /// </summary>
    public interface IDbDeviceWithTubeDiameter
    {
        /// <summary>
        /// Условный диаметр, мм
        /// </summary>
        double Diameter { get; }
    }
}
