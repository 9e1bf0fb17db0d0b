/*
 * Lets the user pick drawing objects and sorts those that belong to template-driven families into
 * graphic symbol, leader and table stamp part family id lists. The two public entry points differ
 * only in which template kinds they accept: view templates alone, or view and leader templates
 * together. Both go through one loop that asks the selection set manager for top-level entities
 * and classifies them. If at least one family is found it returns a result; otherwise it clears
 * the selection and asks again. The loop ends with false once the manager reports no selection.
 */
using Eldeza.CadCommands.Utils;
using Eldeza.CadPlatform;
using Eldeza.CadPlatform.CadInteropServicesExtensions;
using Eldeza.CadProjectDemo.Commands.Resources;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewDocuments.Leaders;
using Eldeza.CadViewEntities;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadProjectDemo.Commands;

/// <summary>
/// The container attribute ties each instance to the lifetime scope tagged by IProjectLifetimeTag.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentFamiliesByTemplateSelector : IConcurrentFamiliesByTemplateSelector
{

    public bool TrySelectFamiliesByViewTemplate(SelectionSetManagerCookie selectionSetManager,
                                                CadEnvironment          environment,
                                                out FamiliesByTemplateSelectionResult    result)
    {
        Guard.ThrowIf.Argument.IsNull( selectionSetManager                         );
                 
        // CadEnvironment is a struct and cannot be null, so an uninitialized default value is
        // rejected through its IsInitialized flag instead.
        Guard.ThrowIf.Argument.IsStructNotInitialized( environment.IsInitialized );

        // Only view-template families qualify here, so a selection made up only of leader-template
        // objects counts as empty and the user is asked again.
        var allowedTemplates = FamilyByTemplateKind.ByViewTemplate;

        return TrySelectFamiliesByTemplate( selectionSetManager , 
                                            environment         , 
                                            allowedTemplates    , 
                                            out result          );
    }

    public bool TrySelectFamiliesByAnyTemplate(SelectionSetManagerCookie          selectionSetManager, 
                                               CadEnvironment                     environment        ,
                                               out FamiliesByTemplateSelectionResult result           )
    {
        Guard.ThrowIf.Argument.IsNull(selectionSetManager);
                 
        Guard.ThrowIf.Argument.IsStructNotInitialized( environment.IsInitialized );

        // The two kinds are OR-ed together, so an object matched by either template kind is
        // accepted.
        var allowedTemplates = FamilyByTemplateKind.ByViewTemplate | FamilyByTemplateKind.ByLeaderTemplate;

        return TrySelectFamiliesByTemplate( selectionSetManager , 
                                            environment         , 
                                            allowedTemplates    , 
                                            out result          );
    }
    
    private static bool TrySelectFamiliesByTemplate(SelectionSetManagerCookie                      selectionSetManager, 
                                                    CadEnvironment                                 environment        , 
                                                    FamilyByTemplateKind                           allowedTemplateKinds , 
                                                    out FamiliesByTemplateSelectionResult result               )
    {
        // Each pass takes the current or newly picked top-level entities; the loop stops with
        // false as soon as the manager returns false.
        while ( selectionSetManager.TrySelectTopLevelEntitiesIfNotSelected( Strings.SelectLeadersOrGraphicSymbolsByTemplate      , 
                                                                            out var selectedObjectIds ) )
        {
            var familyByTemplateIds = GetFamiliesByTemplate( selectedObjectIds             , 
                                                             environment                   ,
                                                             allowedTemplateKinds          );
                    
            if ( familyByTemplateIds.Count > 0 )
            {
                // The flag is true when some selected objects were not template families, for
                // example 5 selected objects of which 3 resolve to families.
                bool hasOtherSelectedObjects = familyByTemplateIds.Count != selectedObjectIds.Count;

                result = new FamiliesByTemplateSelectionResult(familyByTemplateIds, 
                                                               hasOtherSelectedObjects);
                return true;
            }

            // Clearing the selection set before looping means the next call does not start from
            // the objects that were just rejected.
            selectionSetManager.SetSelectionSet( SelectionSet.Empty );
        }

        result = default;
        
        return false;
    }

    private static FamilyByTemplateIds GetFamiliesByTemplate(SelectedObjectIdsCollection         objectIds           , 
                                                             CadEnvironment             environment         , 
                                                             FamilyByTemplateKind       templateKinds       )
    {
        // The variable is only written through the out argument inside the loop; default! silences
        // the nullable warning for its first value.
        IViewRepresentation viewRepresentation = default!;

        var graphicSymbols     = ConstantList.CreateBuilder<FamilyId>();
        var leaders            = ConstantList.CreateBuilder<FamilyId>();
        var tableStampElements = ConstantList.CreateBuilder<FamilyId>();

        foreach ( var objectId in objectIds )
        {
            // Objects without a templated representation of the allowed kinds are skipped silently
            // and show up only as the difference in counts.
            if ( ! ViewRepresentationProvider.TryGetTemplatedFamilyViewRepresentation( environment.OpenCadObjectService , 
                                                                                       objectId                          , 
                                                                                       templateKinds                     , 
                                                                                       out viewRepresentation            ) )
            {
                continue;
            }

            var familyId = viewRepresentation.Id.GetFamilyId();

            // The table stamp check runs before the type switch, so stamp parts go into the stamp
            // list whatever their representation type is.
            if ( FamilyByTemplateIdProvider.IsFamilyByTableStampPart( familyId ) )
            {
                tableStampElements.Add( familyId );

                continue;
            }

            switch ( viewRepresentation )
            {
                case ILeaderViewRepresentation:
                {
                    leaders.Add( familyId );

                    break;
                }

                case IGraphicSymbolViewRepresentation:
                {
                    graphicSymbols.Add( familyId );

                    break;
                }

                default:
                {
                    // Any other representation type throws and aborts classification of the whole
                    // selection.
                    Guard.ThrowHelper.ThrowInvalidOperationException( $"Unexpected representation type: " +
                                                                      $"{viewRepresentation.GetType().FullName}." );

                    break;
                }
            }
        }

        // The builders are turned into constant lists, and all three lists go into the result even
        // when some of them are empty.
        return new FamilyByTemplateIds(
            graphicSymbolIds     : graphicSymbols.MoveToConstant()     ,
            leaderIds            : leaders.MoveToConstant()            ,
            stampPartIds         : tableStampElements.MoveToConstant() );
    }
}
