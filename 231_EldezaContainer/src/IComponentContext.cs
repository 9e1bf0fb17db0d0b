namespace Eldeza.Container
{
    /// <summary>
    ///     Контекст, в котором контейнер создаёт компонент; передаётся реакциям на разрешение
    /// </summary>
    public interface IComponentContext
    {
    }
}
