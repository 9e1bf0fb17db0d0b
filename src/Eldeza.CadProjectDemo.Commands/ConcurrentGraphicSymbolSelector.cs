/*
 * Turns a user selection into graphic symbol data. The multi-object path asks the document's
 * selection set manager for top-level entities. It keeps only objects whose view representation is
 * ElementGraphicSymbolViewRepresentation and returns their family ids. The single-object path does
 * the same for one entity and returns the representation itself. Selected objects that are not
 * graphic symbols produce an informational notification through the event publisher. In the
 * multi-object path that notification is published once per distinct message, however many objects
 * fail.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Notification;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentGraphicSymbolSelector : IConcurrentGraphicSymbolSelector
{
    /// <summary>
    /// The publisher carries user-facing notifications about selected objects that are not graphic
    /// symbols.
    /// </summary>
    private readonly IConcurrentEventPublisher _eventPublisher;

    public ConcurrentGraphicSymbolSelector( IConcurrentEventPublisher eventPublisher )
    {
        Guard.ThrowIf.Argument.IsNull( eventPublisher );

        _eventPublisher = eventPublisher;
    }

    public ConstantList<FamilyId> SelectElementGraphicSymbols( CadEnvironment                     environment , 
                                                        ProjectDocumentCommandParameters  parameters  ,
                                                        string                            prompt      )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( environment.IsInitialized );
        Guard.ThrowIf.Argument.IsNull                 ( parameters                );
        Guard.ThrowIf.Argument.IsNull                 ( prompt                    );
        
        // When the manager reports no selection, the result is an empty list, which callers cannot
        // tell apart from a selection that held no graphic symbols.
        if ( ! parameters.Document.SelectionSetManager.TrySelectTopLevelEntitiesIfNotSelected( prompt, out var selectedObjectIds ) )
        {
            return ConstantList<FamilyId>.Empty;
        }
        
        return GetGraphicSymbolsFromSelectionSet( environment, selectedObjectIds );
    }
    
    public bool TrySelectElementGraphicSymbol( CadEnvironment                             environment                 , 
                                               ProjectDocumentCommandParameters           parameters                  ,
                                               string                                    prompt                      , 
                                               [MaybeNullWhen(false)] out ElementGraphicSymbolViewRepresentation graphicSymbolRepresentation )
    {
        Guard.ThrowIf.Argument.IsNull                ( prompt     );
        Guard.ThrowIf.Argument.IsNull                ( parameters );
        Guard.ThrowIf.Argument.IsStructNotInitialized( environment.IsInitialized );
        
        // The out value is set to null first, so every false return leaves it null.
        graphicSymbolRepresentation = null;
        
        if ( ! parameters.Document.SelectionSetManager.TrySelectOneTopLevelEntityIfNotSelected( prompt, out var selectedObjectId ) )
        {
            return false;
        }

        // The out parameter's type makes the provider look for an
        // ElementGraphicSymbolViewRepresentation, and any other object fails the check.
        if ( ! ViewRepresentationProvider.TryGetViewRepresentation( environment.OpenCadObjectService, 
                                                                    selectedObjectId,
                                                                    out graphicSymbolRepresentation ) ) 
        {
            // The single-object path notifies right away because it has at most one failure to
            // report.
            _eventPublisher.PublishNotification( Strings.SelectedObjectMustBeGraphicSymbol , 
                                                 NotificationLevel.Information               );

            return false;
        }

        return true;
    }

    private ConstantList<FamilyId> GetGraphicSymbolsFromSelectionSet( CadEnvironment                environment        ,
                                                                      SelectedObjectIdsCollection selectedObjectIds  )
    {
        // Capacity is set to the selection count, which is the most ids that can be added.
        var graphicSymbolIds = ConstantList.CreateBuilder<FamilyId>( selectedObjectIds.Count );

        // The set collapses repeated messages, so 4 non-symbol objects in one selection lead to a
        // single notification rather than four.
        var validationMessagesHashSet = new HashSet<string>();
        
        foreach ( var objectId in selectedObjectIds )
        {
            if (!ViewRepresentationProvider.TryGetViewRepresentation(environment.OpenCadObjectService, 
                    objectId, 
                    out ElementGraphicSymbolViewRepresentation? graphicSymbol))
            {
                validationMessagesHashSet.Add(Strings.SelectedObjectMustBeGraphicSymbol);
                continue;
            }

            var graphicSymbolId = graphicSymbol.Id.GetFamilyId();
            graphicSymbolIds.Add(graphicSymbolId);
        }

        // Notifications are published after the loop so that every selected object is checked
        // before the user is told about any failure.
        foreach (var message in validationMessagesHashSet)
        {
            _eventPublisher.PublishNotification( message            ,
                NotificationLevel.Information );
        }

        return graphicSymbolIds.MoveToConstant();
    }
}
