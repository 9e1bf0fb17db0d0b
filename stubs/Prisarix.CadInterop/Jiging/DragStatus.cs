// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the outcome of one drag.
namespace Prisarix.CadInterop.Jiging
{
    /// <summary>
    /// How a drag ended.
    /// </summary>
    public enum DragStatus
    {
        Normal,
        Cancel,
        Keyword,
        NoChange,
        Abort,
        End,
        Exit,
        OK,
        RejectedWrongInput,
        Start
    }
}
