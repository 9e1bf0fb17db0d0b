/*
 * Maps ids found in a source object's values to the ids of their copies, with one Try method per
 * id kind. Each method takes both the source and destination reflections and returns false when it
 * gives no translation.
 */
using System.Diagnostics.CodeAnalysis;
using Eldeza.Functional;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Translates the ids a source object's values hold into the ids of their copies in the destination.
/// </summary>
internal interface IInstanceIdTranslator
{
    bool TryTranslateInstanceFieldId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
                                     InstanceFieldId sourceFieldId, out InstanceFieldId translatedFieldId);

    bool TryTranslateInstanceId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
                                InstanceId sourceId, out InstanceId translatedId);

    bool TryTranslateOptionalProductInstanceId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
                                               Optional<ProductInstanceId> sourceId, out Optional<ProductInstanceId> translatedId);

    /// <summary>
    /// The only method marked MaybeNullWhen(false), so callers must not use translatedId after a
    /// false result.
    /// </summary>
    bool TryTranslateRepositoryObjectId(IReadOnlyRepositoryObjectReflection source, IRepositoryObjectReflection destination,
                                        RepositoryObjectId sourceId, [MaybeNullWhen(false)] out RepositoryObjectId translatedId);
}
