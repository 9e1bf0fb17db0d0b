using Prisarix.Common.CodeConventions.Attributes;

namespace Eldeza.ModelsRepository.DataProvider
{
    /// <summary>
    /// Атрибут рефлективной регистрации реализации <see cref="IAggregatingTypeDefinitionGenerator"/>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    [ReflectionCollectedContract("EldezaApi")]
    public sealed class AggregatingTypeDefinitionGeneratorAttribute : Attribute
    {
    }
}
