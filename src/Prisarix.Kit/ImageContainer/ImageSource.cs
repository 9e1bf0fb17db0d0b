using System;

namespace Prisarix.Kit.ImageContainer
{
    /// <summary>
    /// Изображение, хранимое данными файла изображения.
    /// </summary>
    public sealed class ImageSource : IImageSource
    {
        /// <summary>
        /// Создаёт изображение из данных файла.
        /// </summary>
        public ImageSource(byte[] data)
        {
            Guard.ThrowIf.Argument.IsNull(data, nameof(data));
            this.Data = data;
        }

        /// <inheritdoc />
        public byte[] Data { get; }
    }
}
