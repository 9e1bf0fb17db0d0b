namespace Eldeza.DataCacheControllers.RepositoryDataCacheControllers;

/// <summary>
/// Отмечает контроллер кэша данных репозитория, который регистрируется в проекте вместе со своей обёрткой.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class RepositoryDataCacheControllerAttribute : Attribute
{
}
