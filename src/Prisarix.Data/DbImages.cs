namespace Prisarix.Data
{
    /// <summary>
    /// Запись базы с изображением (схемой, диаграммой), на которую ссылаются другие записи.
    /// </summary>
    [DataType(Name = "Images", Visible = false)]
    public sealed class DbImages : DbObject
    {
        /// <summary>
        /// Данные изображения
        /// </summary>
        [DataFieldPrimitive(Name = "Image")]
        public byte[] ImageData { get; set; } = System.Array.Empty<byte>();

        /// <summary>
        /// Изображение записи или null, если данных нет
        /// </summary>
        public Kit.ImageContainer.IImageSource? Image =>
            this.ImageData.Length == 0 ? null : new Kit.ImageContainer.ImageSource(this.ImageData);

        /// <inheritdoc />
        public override void SetEmptyObject(IDbObject emptyObject)
        {
            EmptyObjRef = emptyObject;
        }

        /// <summary>
        /// Пустое изображение
        /// </summary>
        public static IDbObject? EmptyObjRef { get; private set; }
    }
}
