/*
 * Declares a try-get of the table measure database in a CAD environment.
 */
using Eldeza.CadPlatform;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadViewDocuments;

public interface IConcurrentTableMeasureDatabaseHolder
{
  bool TryProvide(
    CadEnvironment cadEnvironment,
    [MaybeNullWhen(false)] out CadDatabaseCookie database);
}
