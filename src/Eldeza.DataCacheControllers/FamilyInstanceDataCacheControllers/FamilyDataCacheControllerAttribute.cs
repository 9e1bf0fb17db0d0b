namespace Eldeza.DataCacheControllers.FamilyInstanceDataCacheControllers;

/// <summary>
/// Отмечает контроллер кэша данных семейства, который регистрируется в проекте вместе со своей обёрткой.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public sealed class FamilyDataCacheControllerAttribute : Attribute
{
}
