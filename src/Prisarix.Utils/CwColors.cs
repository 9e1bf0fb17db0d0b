namespace Prisarix.Utils
{
    /// <summary>
    /// Именованные цвета (значения RGB как у одноимённых цветов CSS).
    /// </summary>
    public static class CwColors
    {
        /// <summary>Чёрный</summary>
        public static CwColor Black => new(0, 0, 0);

        /// <summary>Синий</summary>
        public static CwColor Blue => new(0, 0, 255);

        /// <summary>Тускло-серый</summary>
        public static CwColor DimGray => new(105, 105, 105);

        /// <summary>Тёмно-красный</summary>
        public static CwColor DarkRed => new(139, 0, 0);
    }
}
