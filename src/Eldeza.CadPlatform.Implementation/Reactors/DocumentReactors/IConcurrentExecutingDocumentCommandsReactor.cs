using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadPlatform.Implementation.Reactors.DocumentReactors;

/// <summary>
/// Raises notifications that a command is running in a drawing, identified by command name and
/// database id.
/// </summary>
internal interface IConcurrentExecutingDocumentCommandsReactor
{
    /// <summary> Возвращает вызывает события о выполнении комманд в чертеже </summary>
    /// <param name="commandName"> Имя выполняемой комманды</param>
    /// <param name="databaseId"> Id чертежа, в котором работает команда</param>
    void Update(string commandName, CadDatabaseId databaseId);
}
