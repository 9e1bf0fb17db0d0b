namespace Prisarix.Kit.ImageContainer
{
    /// <summary>
    /// Изображение записи базы.
    /// </summary>
    public interface IImageSource
    {
        /// <summary>
        /// Данные изображения (файл изображения целиком)
        /// </summary>
        byte[] Data { get; }
    }
}
