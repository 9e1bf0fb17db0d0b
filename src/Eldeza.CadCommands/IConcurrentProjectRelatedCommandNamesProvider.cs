using Eldeza.Core.Container;
using System.Collections.Generic;

namespace Eldeza.CadCommands
{
    /// <summary>
    /// Предоставляет имена команд, выполнение которых связано с проектом
    /// </summary>
    public interface IConcurrentProjectRelatedCommandNamesProvider
    {
        /// <summary>
        /// Возвращает имена команд, выполнение которых связано с проектом
        /// </summary>
        /// <returns>Имена команд, выполнение которых связано с проектом</returns>
        public IReadOnlySet<string> GetProjectRelatedCommands();
    }
}
