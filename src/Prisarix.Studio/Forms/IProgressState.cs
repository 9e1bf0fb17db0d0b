namespace Prisarix.Studio.Forms
{
    /// <summary>
    /// Состояние длительной операции, показываемое пользователю.
    /// </summary>
    public interface IProgressState
    {
        /// <summary>
        /// Заголовок операции
        /// </summary>
        string ProgressHeaderText { get; set; }

        /// <summary>
        /// Ход операции, проценты
        /// </summary>
        int ProgressValue { get; set; }
    }
}
