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
        public byte[] Image { get; set; } = System.Array.Empty<byte>();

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
