/*
 * Declares synchronizing clip reference source views with the open documents.
 */
using Eldeza.CadPlatform;

namespace Eldeza.CadViewDocuments;

internal interface IConcurrentClipReferenceSourceViewsSynchronizer
{
  void SynchronizeWithOpenDocuments(CadEnvironment cadEnvironment);
}
