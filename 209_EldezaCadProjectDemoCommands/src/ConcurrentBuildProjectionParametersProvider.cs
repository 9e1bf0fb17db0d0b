using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.CadInterop.Objects.Primitives;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.CadProjectDemo.Commands;

[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentBuildProjectionParametersProvider : IConcurrentBuildProjectionParametersProvider
{
    /// <summary>
    /// Scale of 1 keeps drawing units unchanged when mapping back.
    /// </summary>
    private const double ReverseDwgScale = 1d;

}
