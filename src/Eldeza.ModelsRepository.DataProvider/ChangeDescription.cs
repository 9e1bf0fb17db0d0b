namespace Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// Описывает факт изменения неизменяемой ссылки или неизменяемого хранилища неизменяемых ссылок.
/// </summary>
public sealed class ChangeDescription
{
    /// <summary>
    /// Создаёт экземпляр класса <see cref="ChangeDescription"/>.
    /// </summary>
    /// <param name="resultEventArgs">
    /// Объект <see cref="EventArgs"/>, которым следует уведомить всех, кому интересно.
    /// </param>
    /// <param name="changedObjectTypeId">Идентификатор типа изменяемого объекта.</param>
    public ChangeDescription(EventArgs resultEventArgs, DataTypeId changedObjectTypeId)
    {
        // Only the event args are checked for null; the type id is stored as given.
        Guard.ThrowIf.Argument.IsNull(resultEventArgs);

        ChangedObjectTypeId = changedObjectTypeId;
        ResultEventArgs = resultEventArgs;
    }

    /// <summary>
    /// Объект <see cref="EventArgs"/>, которым следует уведомить всех, кому интересно.
    /// </summary>
    public EventArgs ResultEventArgs { get; }

    /// <summary>
    /// Идентификатор типа изменяемого объекта.
    /// </summary>
    public DataTypeId ChangedObjectTypeId { get; }
}
