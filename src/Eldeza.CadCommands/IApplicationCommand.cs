using Eldeza.CadPlatform.Tasks;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Команда САПР приложения
    /// </summary>
    public interface IApplicationCommand
    {
        /// <summary>
        /// Выполняет команду 
        /// </summary>
        /// <returns>Задача</returns>
        public CadTask InvokeAsync(SessionCadCommandEnvironmentProvider commandEnvironment);
    }
}
