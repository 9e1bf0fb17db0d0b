namespace Eldeza.DataCacheControllers.ProductDataCacheControllers;

/// <summary>
/// Отмечает контроллер кэша данных изделия, который регистрируется в проекте вместе со своей обёрткой.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ProductDataCacheControllerAttribute : Attribute
{
}
