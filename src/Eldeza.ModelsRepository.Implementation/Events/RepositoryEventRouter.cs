/*
 * Turns typed subscription requests into filtered subscriptions on the internal concurrent event
 * router for one repository object type. Each method validates its inputs and then subscribes the
 * handler together with a predicate. The predicate lets an event through only when its field id
 * matches the requested id or ids. The topic type and the two strategy types are passed straight
 * to Subscribe, so one instance serves one object type with one publishing and raising setup.
 */
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.Events;
using Eldeza.ModelsRepository.Objects;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.Implementation.Events;

internal sealed class RepositoryEventRouter<TEventTopic, TPublishStrategy, TRaiseExecutorStrategy> 
    where TEventTopic : IRepositoryObject 
    where TPublishStrategy : class, IPublishStrategy
    where TRaiseExecutorStrategy : class, IRaiseExecutorStrategy
{
    /// <summary>
    /// Every subscription made through this instance is registered on this router.
    /// </summary>
    private readonly IConcurrentEventRouterInternal _eventRouter;

    public RepositoryEventRouter(IConcurrentEventRouterInternal eventRouter)
    {
        Guard.ThrowIf.Argument.IsNull(eventRouter);

        _eventRouter = eventRouter;
    }

    public void OnProperty(Action<EventPack<PropertyChangedEventArgs>> action,
        DataValueFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        
        // Value field changes are matched on EventArgs.FieldId, while the collection overloads
        // below match on EventArgs.ToFieldId.
        _eventRouter.Subscribe<TEventTopic, PropertyChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            message =>
            {
                // The predicate throws when it is handed a null message rather than treating it as
                // a non-match.
                Guard.ThrowIf.Variable.IsNull(message);
                return message.EventArgs.FieldId == fieldId;
            },
            action);
    }

    public void OnReferenceCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action, 
        ConstantList<DataReferenceCollectionFieldId> fieldIds)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        // Rejects a default-constructed ConstantList, detected through IsValid. An empty but valid
        // list is accepted, and its predicate then never matches.
        Guard.ThrowIf.Argument.IsStructNotInitialized(fieldIds.IsValid);
        
        _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            message =>
            {
                Guard.ThrowIf.Variable.IsNull(message);
                // An event matches when its ToFieldId equals any one of the listed ids; each
                // subscription keeps its own captured list.
                return fieldIds.Contains(message.EventArgs.ToFieldId);
            },
            action);
    }
    
    /// <summary>
    /// The three single-field overloads differ only in the event args type, and that type decides
    /// which kind of collection event reaches the handler.
    /// </summary>
    public void OnReferenceCollection(Action<EventPack<ReferenceCollectionFieldItemChangedEventArgs>> action, 
        DataReferenceCollectionFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        
        _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemChangedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            message =>
            {
                Guard.ThrowIf.Variable.IsNull(message);
                // fieldId is captured per call, so each subscription filters on the id it was
                // given.
                return fieldId == message.EventArgs.ToFieldId;
            },
            action);
    }    
    
    public void OnReferenceCollection(Action<EventPack<ReferenceCollectionFieldItemAddedEventArgs>> action, 
        DataReferenceCollectionFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        
        _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemAddedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            message =>
            {
                Guard.ThrowIf.Variable.IsNull(message);
                return fieldId == message.EventArgs.ToFieldId;
            },
            action);
    }
    
    public void OnReferenceCollection(Action<EventPack<ReferenceCollectionFieldItemRemovedEventArgs>> action, 
        DataReferenceCollectionFieldId fieldId)
    {
        Guard.ThrowIf.Argument.IsNull(action);
        Guard.ThrowIf.Argument.IsNull(fieldId);
        
        _eventRouter.Subscribe<TEventTopic, ReferenceCollectionFieldItemRemovedEventArgs, TPublishStrategy, TRaiseExecutorStrategy>(
            message =>
            {
                Guard.ThrowIf.Variable.IsNull(message);
                return fieldId == message.EventArgs.ToFieldId;
            },
            action);
    }
}
