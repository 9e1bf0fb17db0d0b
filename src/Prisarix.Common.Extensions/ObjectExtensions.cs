namespace Prisarix.Common.Extensions;

/// <summary>
/// Расширения для любых объектов.
/// </summary>
public static class ObjectExtensions
{
    /// <summary>
    /// Приводит объект к типу <typeparamref name="T"/>; бросает <see cref="InvalidCastException"/>, если объект не этого типа.
    /// </summary>
    public static T CastTo<T>(this object value) => (T)value;
}
