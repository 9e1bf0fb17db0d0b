// Stand-in for the CAD host's interop library (Prisarix.CadInterop): an input point monitor's answer.
namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// Whether the host adds text to the cursor's tooltip, and the text.
    /// </summary>
    public readonly struct InputPointMonitorResult
    {
        public InputPointMonitorResult(bool appendToTooltipString, string additionalTooltipString)
        {
            AppendToTooltipString = appendToTooltipString;
            AdditionalTooltipString = additionalTooltipString;
        }

        public bool AppendToTooltipString { get; }

        public string AdditionalTooltipString { get; }
    }
}
