/*
 * Declares a factory that returns a new GsMarker each time it is called.
 */
using Prisarix.CadInterop.Objects.Primitives;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentGsMarkerFactory
{
  GsMarker New();
}
