using Prisarix.PipingDB.CalcData;

namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы о трубе.
    /// </summary>
    public interface IDbPipe
    {
        /// <summary>
        /// Короткое имя трубы
        /// </summary>
        string ShortName { get; set; }

        /// <summary>
        /// Условный диаметр трубы, мм
        /// </summary>
        double Diameter { get; }

        /// <summary>
        /// Материал трубы
        /// </summary>
        WsPipeMaterial PipeMaterial { get; }

        /// <summary>
        /// Вид трубы (водопровод, канализация, ...)
        /// </summary>
        WsPipeType PipeType { get; }

        /// <summary>
        /// Есть ли у трубы изоляция
        /// </summary>
        bool HasInsulation { get; }
    }
}
