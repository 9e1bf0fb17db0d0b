using Eldeza.Core.Container;
using Prisarix.CadInterop.Commands;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Common.Guard;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Класс, выполняющий отображение команд интерфейса на команды графической платформы 
    /// САПР
    /// </summary>
    public interface IConcurrentCadCommandMapper
    {
        /// <summary>
        /// Добавляет описание команды
        /// </summary>
        /// <param name="group">Группа команд</param>
        /// <param name="name">Название команды</param>
        /// <param name="description">Описание команды</param>
        /// <param name="type">Размещение команды меню верхнего уровня</param>
        public void AddDescription(string group, string name, string description,
            ModalCadCommandType type);

        /// <summary>
        /// Добавляет команду для отображения
        /// </summary>
        /// <param name="command">Сессионная команда САПР</param>
        public void AddCommand(SessionCadCommand command);

        /// <summary>
        /// Добавляет команду для отображения
        /// </summary>
        /// <param name="command">Модальная команда САПР</param>
        public void AddCommand(ModalCadCommand command);

        /// <summary>
        /// Удаляет модальную команду САПР из отображения
        /// </summary>
        /// <param name="command">Модальная команда</param>
        public void RemoveCommand(ModalCadCommand command);

        /// <summary>
        /// Регистрирует модальные команды в платформе САПР
        /// </summary>
        /// <param name="commandManager">Менеджер команд платформы САПР</param>
        public void RegisterCommands(CadCommandManager commandManager);

        /// <summary>
        /// Снимает регистрацию модальных команд в платформе САПР
        /// </summary>
        /// <param name="commandManager">Менеджер команд платформы САПР</param>
        public void DeregisterCommands(CadCommandManager commandManager);
    }
}
