/*
 * Extension that reads a FlowDocument's whole plain text with every line feed and carriage return
 * removed, so multi-line content becomes one line.
 */
using System.Windows.Documents;

namespace Eldeza.CommonValueObjects.Editors
{
    internal static class FlowDocumentExtensions
    {
        private const string EnterSymbol = "\n";
        private const string ReturnSymbol = "\r";
        private const string DefaultValue = "";

        internal static string GetContent(this FlowDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            // Line breaks are deleted, not replaced by spaces, so "ab\r\ncd" becomes "abcd" and
            // words on adjacent lines run together.
            return new TextRange(document.ContentStart, document.ContentEnd).Text?.Replace(EnterSymbol, string.Empty, StringComparison.Ordinal).Replace(ReturnSymbol, string.Empty, StringComparison.Ordinal) ?? DefaultValue;
        }
    }
}
