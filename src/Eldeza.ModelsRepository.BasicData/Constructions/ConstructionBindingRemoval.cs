namespace Eldeza.ModelsRepository.BasicData.Constructions
{
    /// <summary>
    /// Факт удаления привязки к конструкции.
    /// </summary>
    public sealed class ConstructionBindingRemoval
    {
    }
}
