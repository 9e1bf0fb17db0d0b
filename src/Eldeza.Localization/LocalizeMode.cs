namespace Eldeza.Localization
{
    /// <summary>
    /// Способ локализации члена перечисления
    /// </summary>
    public enum LocalizeMode
    {
        /// <summary>
        /// Имя берётся из ресурсов по ключу
        /// </summary>
        Default,

        /// <summary>
        /// Способ выбирается по месту показа
        /// </summary>
        Auto,

        /// <summary>
        /// Член не показывается
        /// </summary>
        None,

        /// <summary>
        /// Ключ показывается как есть, без ресурсов
        /// </summary>
        NoLocalization
    }
}
