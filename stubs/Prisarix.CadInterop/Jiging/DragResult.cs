// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the result of one drag.
namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// How the drag ended and, for a keyword, which one.
    /// </summary>
    public sealed class DragResult
    {
        public DragResult(DragStatus dragStatus, PromptKeyword? promptKeyword = null)
        {
            DragStatus = dragStatus;
            PromptKeyword = promptKeyword;
        }

        public DragStatus DragStatus { get; }

        public PromptKeyword? PromptKeyword { get; }
    }
}
