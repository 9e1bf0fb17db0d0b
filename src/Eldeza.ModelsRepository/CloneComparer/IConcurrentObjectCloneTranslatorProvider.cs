/*
 * Finds the clone translator for an object type; when false is returned, the out translator may be
 * null.
 */
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.ModelsRepository.CloneComparer;

public interface IConcurrentObjectCloneTranslatorProvider
{
    bool TryGetTranslator(Type objectType,
        [MaybeNullWhen(false)] out IConcurrentObjectCloneTranslator translator);
}
