namespace Eldeza.Container
{
    /// <summary>
    ///     Оборачивает сервис TService: возвращает сервис, который добавляет своё поведение к данному
    /// </summary>
    public interface IDecorator<TService>
    {
        TService Decorate(TService service);
    }
}
