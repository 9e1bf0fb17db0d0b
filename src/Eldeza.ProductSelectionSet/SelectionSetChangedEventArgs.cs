using Prisarix;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Eldeza.ModelsRepository.DataProvider;
using System;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// Класс событий <see cref="ProductSelection.SelectionSetChanged"/>.
/// </summary>
public sealed class SelectionSetChangedEventArgs : EventArgs
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SelectionSetChangedEventArgs"/>.
    /// </summary>
    /// <param name="sender">Инициатор вызова события.</param>
    public SelectionSetChangedEventArgs(object sender)
    {
        Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
        // Without ids the event means the selection changed as a whole, not for particular
        // objects.
        InstanceIds = ConstantSet<InstanceId>.Empty;
        Sender = sender;
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SelectionSetChangedEventArgs"/>.
    /// </summary>
    /// <param name="instanceId">Идентификатор объекта, выбор которого был изменен.</param>
    /// <param name="sender">Инициатор вызова события.</param>
    public SelectionSetChangedEventArgs(InstanceId instanceId, object sender)
    {
        Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));
        // One id becomes a set of one, so handlers always read InstanceIds the same way.
        InstanceIds = ConstantSet.Create(instanceId);
        Sender = sender;
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SelectionSetChangedEventArgs"/>.
    /// </summary>
    /// <param name="instanceIds">Список идентификаторов измененных объектов.</param>
    /// <param name="sender">Инициатор вызова события.</param>
    public SelectionSetChangedEventArgs(ConstantSet<InstanceId> instanceIds, object sender)
    {
        // A default-constructed set is rejected; use the sender-only constructor for an empty
        // change.
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, nameof(instanceIds));
        Guard.ThrowIf.Argument.IsNull(sender, nameof(sender));

        InstanceIds = instanceIds;
        Sender = sender;
    }
    
    /// <summary>
    /// Список идентификаторов измененных объектов.
    /// </summary>
    public ConstantSet<InstanceId> InstanceIds { get; }
    
    /// <summary>
    /// Информация об инициаторе вызова события.
    /// </summary>
    public object Sender { get; }
}
