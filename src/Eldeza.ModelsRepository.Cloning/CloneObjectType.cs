/*
 * Marks whether a clone pair's destination object was newly cloned or translated.
 */
namespace Eldeza.ModelsRepository.Cloning;

public enum CloneObjectType
{
    ClonedObject = 0,
    TranslatedObject = 1
}
