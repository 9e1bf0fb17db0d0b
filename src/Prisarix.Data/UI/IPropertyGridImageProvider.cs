namespace Prisarix.Data.UI
{
    /// <summary>
    /// Запись, показывающая изображение в окне свойств.
    /// </summary>
    public interface IPropertyGridImageProvider
    {
        /// <summary>
        /// Изображение записи для окна свойств или null
        /// </summary>
        Kit.ImageContainer.IImageSource? PropertyGridImage { get; }
    }
}
