/*
 * Highlights product instances in a DWG view. Each ProductInstanceId is mapped through the view
 * document's object-id map to the top-level drawing object of its top instance. Instances with a
 * nested context are narrowed to a GS marker of the matching descendant inside that object. The
 * resulting selection set is applied to the document. The requested instance ids are stored in the
 * shared selection set map and announced with a SelectionSetChangedEventArgs event. Instances
 * whose top object cannot be found trigger one informational notification. Ids are recorded even
 * when they cannot be shown, so the map and the event can list more instances than are
 * highlighted.
 */
using Eldeza.CadCommands;
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Notification;
using Eldeza.ProductSelectionSet;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using System.Collections.Generic;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentProductInstanceHighlighter : IConcurrentProductInstanceHighlighter
{
    /// <summary>
    /// Pairs the instance ids with the selection set built from them, so both results of a single
    /// pass reach SetSelectionSetIds together.
    /// </summary>
    private readonly record struct SelectionSetWithInstanceIds( 
        ConstantSet<InstanceId> InstanceIds,
        SelectionSet            SelectionSet       );

    private readonly IConcurrentEventPublisher                   _eventPublisher  ;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentSelectionSetMap           _selectionSetMap ;

    public ConcurrentProductInstanceHighlighter( IConcurrentEventPublisher eventPublisher   , 
                                                 IConcurrentReadOnlyDwgViewDocumentContainer documentContainer, 
                                                 IConcurrentSelectionSetMap selectionSetMap)
    {
        Guard.ThrowIf.Argument.IsNull( selectionSetMap   );
        Guard.ThrowIf.Argument.IsNull( documentContainer );
        Guard.ThrowIf.Argument.IsNull( eventPublisher    );

        _eventPublisher   = eventPublisher   ;
        _documentContainer = documentContainer;
        _selectionSetMap  = selectionSetMap  ;
    }


    public void HighlightProductInstancesOnView( CadEnvironment                   cadEnvironment                   , 
                                                 ProjectDocumentCommandParameters parameters , 
                                                 IEnumerable<ProductInstanceId>   productInstanceIds )
    {
        Guard.ThrowIf.Argument.IsNull                 ( productInstanceIds    );
        Guard.ThrowIf.Argument.IsNull                 ( parameters );
        Guard.ThrowIf.Argument.IsStructNotInitialized( cadEnvironment.IsInitialized    );

        var newSelectionSetAndInstanceIds = GetNewSelectionSetIds( cadEnvironment.OpenCadObjectService , 
                                                                   parameters.ViewId     , 
                                                                   productInstanceIds                  );
    
        SetSelectionSetIds( parameters.Document.SelectionSetManager   , 
                            parameters.ViewId       , 
                            newSelectionSetAndInstanceIds           );
    }

    private SelectionSetWithInstanceIds GetNewSelectionSetIds( OpenCadObjectService  openService      ,
                                                               ViewId             viewId            , 
                                                               IEnumerable<ProductInstanceId> productInstances  )
    {
        // Only a missing top-level object sets this flag; a missing view representation or GS
        // marker is skipped without any notification.
        var haveFailures     = false;
        var selectionSet = new SelectionSet.Builder();
        var instanceIds = ConstantSet.CreateBuilder<InstanceId>();

        foreach ( var instanceId in productInstances )
        {
            // The id is added before any lookup, so every requested instance reaches the selection
            // set map and the event even if it cannot be highlighted.
            instanceIds.Add( instanceId.AsUntyped() );
            
            if ( ! TryGetObjectIdOfInstance( viewId                 , 
                                             instanceId.GetTopInstanceId() , 
                                             out var topObjectId          ) )
            {
                haveFailures = true;

                continue;
            }

            // With no nested context the instance is the top-level object itself, so the whole
            // object is selected without a marker.
            if ( instanceId.IsContextEmpty )
            {
                selectionSet.Add( topObjectId );

                continue;
            }
            
            // A nested instance is selected as a sub-entity, which needs the top object's product
            // instance representation to resolve its GS marker.
            if ( ! ViewRepresentationProvider.TryGetViewRepresentation( openService  , 
                                                                        topObjectId  , 
                                                                        out ProductInstanceViewRepresentation? viewRepresentation ) ||
                 ! viewRepresentation.TryFindGsMarkerOfDescendant( instanceId, out var gsMarker )               )
            {
                 continue;
            }

            // The top object and the marker together select just the descendant's part of the
            // drawing object.
            selectionSet.Add( topObjectId, gsMarker );
        }
        
        if ( haveFailures )
        {
            _eventPublisher.PublishNotification( Strings.FailedToShowBoundProductInstanceInTheView , 
                                                 NotificationLevel.Information               );
        }

        // MergeToSelectionSet turns the builder's entries into the final selection set.
        return new SelectionSetWithInstanceIds(InstanceIds: instanceIds.MoveToConstant(), 
            SelectionSet: selectionSet.MergeToSelectionSet());
    }

    private void SetSelectionSetIds( SelectionSetManagerCookie      selectionSetManager             , 
                                     ViewId                         viewId                          , 
                                     SelectionSetWithInstanceIds    selectionSetWithInstanceIds              )
    {
        // An empty selection set is not applied, so the document keeps its previous selection when
        // nothing could be resolved.
        if ( ! selectionSetWithInstanceIds.SelectionSet.Items.IsEmpty )
        {
            selectionSetManager.SetSelectionSet( selectionSetWithInstanceIds.SelectionSet );    
        }
        
        // The map update and the event depend only on the requested ids, so they still happen when
        // none of those instances could be shown.
        if ( ! selectionSetWithInstanceIds.InstanceIds.IsEmpty )
        {
            _selectionSetMap .Update( viewId, selectionSetWithInstanceIds.InstanceIds );
            
            var arguments = new SelectionSetChangedEventArgs( selectionSetWithInstanceIds.InstanceIds, this ) ;
            // The event is published with typeof(object) as its type argument and this highlighter
            // as its source.
            _eventPublisher.Publish( typeof(object), arguments );
        }
    }

    private bool TryGetObjectIdOfInstance(  ViewId                viewId      , 
                                            ProductInstanceId     instanceId  ,
                                            out ObjectId           topObjectId )
    {
        // Setting the out value first gives it a defined value when the view document is not
        // found.
        topObjectId = default;

        DwgViewDocumentReference dwgViewDocumentReference = default;

        if ( ! _documentContainer.TryGetDocument( viewId, out dwgViewDocumentReference ) )
        {
            return false;
        }

        // The top object is found through the view document's map from untyped instance ids to
        // object ids.
        return dwgViewDocumentReference.DwgViewDocumentObjectIdMap.TryGetObjectId( instanceId.AsUntyped(), 
                                                                                   out topObjectId );
    }
}
