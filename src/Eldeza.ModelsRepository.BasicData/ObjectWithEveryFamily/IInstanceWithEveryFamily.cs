namespace Eldeza.ModelsRepository.BasicData.ObjectWithEveryFamily
{
    /// <summary>
    /// Экземпляр модели со значениями свойств всех его семейств.
    /// </summary>
    public interface IInstanceWithEveryFamily : IObjectWithEveryFamily
    {
    }
}
