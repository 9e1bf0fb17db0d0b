/*
 * Holds the command-line options parsed in AppMain. All three are optional and default to empty:
 * an empty file name triggers the file dialog, and an empty command selects geometry extraction.
 */
using CommandLine;

namespace Eldeza.IfcImportTool.Xbim5
{
    public sealed class IfcImportDataOptions
    {
        [Option('f', "fileName", Required = false, Default = "", HelpText = "IFC file name")]
        public string IfcFileName { get; set; } = string.Empty;

        [Option('p', "pipeName", Required = false, Default = "", HelpText = "Pipe Name to transfer data through")]
        public string PipeName { get; set; } = string.Empty;

        [Option('c', "cmd", Required = false, Default = "", HelpText = "Pipe Name to transfer data through")]
        public string Cmd { get; set; } = string.Empty;
    }
}
