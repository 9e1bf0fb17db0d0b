namespace Eldeza.CadCommands
{
    /// <summary>
    /// Выводит описание класса
    /// </summary>
    public interface ICommandDescriptionProvider
    {
        /// <summary>
        /// Описание команды
        /// </summary>
        public string Description { get; }
    }
}
