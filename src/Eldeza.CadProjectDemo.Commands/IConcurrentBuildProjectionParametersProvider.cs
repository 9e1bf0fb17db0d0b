/*
 * Reads projection build parameters from a CAD database through an open-object service. When it
 * returns false, the out value may be null.
 */
using System.Diagnostics.CodeAnalysis;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;

namespace Eldeza.CadProjectDemo.Commands;

internal interface IConcurrentBuildProjectionParametersProvider
{
    bool TryGetParametersFromDatabase(
        OpenCadObjectService openCadObjectService,
        CadDatabaseCookie cadDatabaseCookie,
        [MaybeNullWhen(false)] out BuildProjectionParameters projectionParameters);
}
