namespace Eldeza.DataCacheControllers.ProductInstanceDataCacheControllers;

/// <summary>
/// Отмечает контроллер кэша данных экземпляра изделия, который регистрируется в проекте вместе со своей обёрткой.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ProductInstanceDataCacheControllerAttribute : Attribute
{
}
