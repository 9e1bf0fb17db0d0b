namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Gives the instance field setter for a field's value type.
/// </summary>
internal interface IConcurrentInstanceFieldSettersAccessor
{
    IInstanceFieldSetter GetSetter(Type valueType);
}
