namespace Eldeza.DataCacheControllers.ViewDataCacheControllers;

/// <summary>
/// Отмечает контроллер кэша данных вида, который регистрируется в проекте вместе со своей обёрткой.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class ViewDataCacheControllerAttribute : Attribute
{
}
