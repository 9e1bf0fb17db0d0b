// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the flags of document (modal) commands.
namespace Prisarix.CadInterop.Commands
{
    /// <summary>
    /// How the host runs a document command; the plug-in's commands name these members.
    /// </summary>
    public enum ModalCadCommandType
    {
        None,
        ActiveDocumentAny,
        Automatic,
        Automodal,
        Autonomous,
        Available,
        ByKeyboard,
        CadCommand,
        CanNotBeLaunchedOnActiveCadCommand,
        CommandStackMember,
        CommandWindowCallback,
        ExclusiveMode,
        Execute,
        ExecuteOutOfInteractiveModalCommands,
        ExecuteOutsideOfModalCommands,
        GlobalRecursive,
        Live,
        Modal,
        ModalAndNonModalToExecute,
        ModalAtSelection,
        ModalCadCommand,
        ModalProhibited,
        ModalWithRedrawAfterCommandFinish,
        Model,
        ModellessContextMenu,
        Named,
        NonModal,
        NonmodalAllowedPromptEnabled,
        Normal,
        Partial,
        Prompting,
        Regular,
        Separate,
        Supplementary,
        Transparent,
        Typical,
        Unrestricted,
        Unspecified
    }
}
