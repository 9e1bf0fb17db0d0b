namespace Eldeza.PropertyPage.Interfaces;

/// <summary>
/// A collection property whose elements the page edits as objects: it creates new elements and
/// describes each one.
/// </summary>
public interface ICollectionModifier
{
    Type CollectionSubType { get; }

    object CreateNewObject();

    ObjectDescription Convert(object @object);
}
