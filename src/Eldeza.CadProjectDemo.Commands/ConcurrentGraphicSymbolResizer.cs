/*
 * Resizes graphic symbols that the user picks. It hands selection to the injected graphic symbol
 * selector with a resize-specific prompt. If at least one family id comes back, it sends a single
 * ResizeGraphicSymbolsCommand through the concurrent repository commands client. An empty
 * selection sends nothing.
 */
using Eldeza.CadCommands;
using Eldeza.CadPlatform;
using Eldeza.CadViewDocuments;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Editor.Basic.Events.Views;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.RepositoryCommands.Base;
using Eldeza.RepositoryCommands.Client;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope( typeof( IProjectLifetimeTag ) )]
internal sealed class ConcurrentGraphicSymbolResizer : IConcurrentGraphicSymbolResizer
{
    /// <summary>
    /// Both dependencies are injected through the constructor and checked for null there, so the
    /// methods can use them without further checks.
    /// </summary>
    private readonly IConcurrentRepositoryCommandsClient     _commandsClient     ;
    private readonly IConcurrentGraphicSymbolSelector _graphicSymbolSelector;

    public ConcurrentGraphicSymbolResizer(IConcurrentRepositoryCommandsClient    commandsClient     ,
                                          IConcurrentGraphicSymbolSelector graphicSymbolSelector)
    {
        Guard.ThrowIf.Argument.IsNull( commandsClient      );
        Guard.ThrowIf.Argument.IsNull( graphicSymbolSelector );

        _commandsClient      = commandsClient     ;
        _graphicSymbolSelector = graphicSymbolSelector;
    }

    /// <summary>
    /// The selector handles prompting and filtering out non-symbols, so this method only builds and
    /// sends the command.
    /// </summary>
    public void SelectAndResizeGraphicSymbols( CadEnvironment                     environment                 ,
                                               ProjectDocumentCommandParameters   projectDocumentCommandParameters, 
                                               GraphicSymbolResizeParameters resizeParameters      )
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized( environment.IsInitialized                   );
        Guard.ThrowIf.Argument.IsNull                 ( projectDocumentCommandParameters );
        
        ConstantList<FamilyId> graphicSymbolIds = _graphicSymbolSelector.SelectElementGraphicSymbols( environment                                      , 
                                                                                               projectDocumentCommandParameters , 
                                                                                               Resources.Strings.SelectGraphicSymbolsToResize );

        // Returning early keeps an empty command from reaching the repository when the user picked
        // nothing usable or picked nothing at all.
        if ( graphicSymbolIds.IsEmpty )
        {
            return;
        }

        // The command carries the selected family ids together with the resize-to-fit flag and the
        // mode taken from the resize parameters.
        var command = new ResizeGraphicSymbolsCommand( graphicSymbolIds                      , 
                                                       resizeParameters.ResizeToFit      , 
                                                       resizeParameters.ResizeMode       );

        // EmptyOutput as the type argument means the call expects no payload back from the
        // command.
        _commandsClient.SendCommand<EmptyOutput>( command );
    }
}
