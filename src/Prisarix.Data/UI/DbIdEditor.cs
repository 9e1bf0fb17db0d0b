namespace Prisarix.Data.UI
{
    /// <summary>
    /// Редактор поля-ссылки в окне свойств: значение выбирается обработчиком кнопки.
    /// </summary>
    /// <typeparam name="THandler">Обработчик кнопки выбора</typeparam>
    public sealed class DbIdEditor<THandler> where THandler : class, new()
    {
        /// <summary>
        /// Обработчик кнопки выбора записи
        /// </summary>
        public THandler Handler { get; } = new();
    }
}
