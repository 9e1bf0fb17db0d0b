using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProvider.EvaluableFields;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Sets an instance field's value, with the ids it holds translated, on the destination object.
/// </summary>
internal interface IInstanceFieldSetter
{
    void SetInstanceField(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination, InstanceFieldId fieldId,
                          IEvaluableValue value, IInstanceIdTranslator translator, bool isTransient = false);
}
