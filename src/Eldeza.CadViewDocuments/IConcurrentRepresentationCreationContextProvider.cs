/*
 * Declares access to the current representation creation context.
 */
namespace Eldeza.CadViewDocuments;

internal interface IConcurrentRepresentationCreationContextProvider
{
  RepresentationCreationContext Context { get; }
}
