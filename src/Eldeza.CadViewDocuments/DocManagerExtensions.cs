/*
 * Adds lookup, redraw and document-creation helpers to DocManager. Both TryFindOpenedDocument
 * overloads scan the open documents for the first match, one by file path and one by database
 * identifier. Regen sends a formatted REGEN command string. AppContextNewDocument creates a
 * document from a template and then sets the visual style on its database.
 */
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadCommands;
using System.Diagnostics.Contracts;

namespace Eldeza.CadViewDocuments;

public static class DocManagerExtensions
{
    private const string RegenCommand = "REGEN";

    public static bool TryFindOpenedDocument(this DocManager docManager,
        string dwgFilePath, [MaybeNullWhen(false)] out CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(dwgFilePath);
        Contract.EndContractBlock();

        // Paths are compared ordinally and ignoring case, so "C:\A.dwg" matches "c:\a.dwg". If
        // several documents match, the first in enumeration order wins.
        document =
            docManager.GetDocuments()
                .ToReadOnly()
                .FirstOrDefault(d => string.Equals(d.FileName, dwgFilePath, StringComparison.OrdinalIgnoreCase));
        // When nothing matches, the out value is null and the method returns false.
        return document is not null;
    }

    public static bool TryFindOpenedDocument(this DocManager docManager,
        CadDatabaseId databaseId, [MaybeNullWhen(false)] out CadDocumentCookie document)
    {
        Guard.ThrowIf.Argument.IsNull(databaseId);
        Contract.EndContractBlock();

        document =
            docManager.GetDocuments()
                .ToReadOnly()
                .FirstOrDefault(d => d.Database.Id.Equals(databaseId));
        return document is not null;
    }

    public static void Regen(this DocManager docManager)
    {
        // The command text is built by CommandHelper.Format rather than sent raw. The three flags
        // are passed through unchanged to SendStringToExecute.
        docManager.SendStringToExecute(CommandHelper.Format(RegenCommand), true, false, true);
    }
    
    public static CadDocumentCookie AppContextNewDocument(this DocManager docManager, string documentTemplatePath, 
        DatabaseVisualStyle visualStyle)
    {
        Guard.ThrowIf.Argument.IsNull(documentTemplatePath);
        Contract.EndContractBlock();

        // This one-argument call has a different arity, so it does not call back into this method.
        // The style is set before returning, so callers receive a document that already has it.
        var document = docManager.AppContextNewDocument(documentTemplatePath);
        document.Database.SetVisualStyle(visualStyle);

        return document;
    }
}
