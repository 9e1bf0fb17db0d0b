/*
 * Convert casts the object to T and hands it to ConvertInner, and Type reports T. An object of
 * another type throws InvalidCastException.
 */
namespace Eldeza.ValueObjectsToStringConverting.ToStringConverters;

internal abstract class ToStringConverter<T>
    : IToStringConverter
{
    protected abstract string ConvertInner(T item);

    public Type Type => typeof(T);

    public string Convert(object @object)
        => ConvertInner((T) @object);
}
