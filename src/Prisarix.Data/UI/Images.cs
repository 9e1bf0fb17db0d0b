namespace Prisarix.Data.UI
{
    /// <summary>
    /// Изображения кнопок окна свойств (ключи значков).
    /// </summary>
    public enum Images
    {
        /// <summary>Значок выбора записи</summary>
        ChooseObject,
        /// <summary>Значок веб-адреса</summary>
        URL
    }
}
