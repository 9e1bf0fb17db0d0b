using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.BasicData.Documentation;

namespace Eldeza.ServerUtils.ProgramRepository.Products
{
    /// <summary>
    /// Параллельный поставщик программкиных изделий стандартного значения <see cref="IStandardReferencesRegisterTemplate"/>.
    /// </summary>
    [InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
    internal sealed class ConcurrentStandardReferencesRegisterTemplateProductDataProvider : ConcurrentSpecificStandardProductDataProvider<IStandardReferencesRegisterTemplate>
    {
    }
}
