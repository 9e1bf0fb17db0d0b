/*
 * Bridges traversal nodes and the per-object copy steps. CloneData takes the reflection of the
 * cloned object from a clone pair and lets the node write its part of the clone into it. The two
 * CloneInstanceValues overloads build source and destination reflections and hand them to the
 * injected instance value fields copier. One overload works from a whole clone pair; the other
 * works from explicit values and opened fields.
 */
using Eldeza.Cloning.Data;
using Eldeza.ModelsRepository.Cloning.ReferenceTraverser;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.ModelsRepository.Objects;

namespace Eldeza.ModelsRepository.Cloning.Implementation;

/// <summary>
/// Представляет метод клонирования данных объекта хранилища.
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class RepositoryObjectDataCloner : IRepositoryObjectDataCloner
{
    private readonly IModelObjectInstanceValueFieldsCopier _instanceValueFieldsCopier;

    /// <summary>
    /// Конструктор класса. Выполняет инициализацию полей класса.
    /// </summary>
    /// <param name="instanceValueFieldsCopier">Метод копирования полей значений объекта.</param>
    public RepositoryObjectDataCloner(IModelObjectInstanceValueFieldsCopier instanceValueFieldsCopier)
    {
        Guard.ThrowIf.Argument.IsNull(instanceValueFieldsCopier);
        _instanceValueFieldsCopier = instanceValueFieldsCopier;
    }

    ///<inheritdoc/>
    public void CloneData(ITraverseNode node, ClonePair clonePair, ICloningSession cloningSession, CloningParameters cloningParameters)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        Guard.ThrowIf.Argument.IsNull(clonePair);
        Guard.ThrowIf.Argument.IsNull(cloningSession);
        Guard.ThrowIf.Argument.IsNull(cloningParameters);

        // Only the clone side of the pair is used here; the node carries its own source objects in
        // Owner and Object.
        var cloneReflection = clonePair.ClonedObject.GetObjectReflection();
        node.Clone(cloneReflection, cloningSession, cloningParameters);
    }

    ///<inheritdoc/>
    public void CloneInstanceValues(ClonePair clonePair, ICloningSession cloningSession)
    {
        Guard.ThrowIf.Argument.IsNull(clonePair);
        Guard.ThrowIf.Argument.IsNull(cloningSession);
        var sourceReflection = clonePair.SourceObject.GetObjectReflection();
        var cloneReflection = clonePair.ClonedObject.GetObjectReflection();

        // The copier receives the source reflection first, then the clone's, together with the
        // session.
        _instanceValueFieldsCopier.CopyInstanceValueFields(sourceReflection, cloneReflection, cloningSession);
    }

    public void CloneInstanceValues(InstanceValuesToClone instanceValuesToClone, ICloningSession cloningSession)
    {
        Guard.ThrowIf.Argument.IsNull(instanceValuesToClone);
        Guard.ThrowIf.Argument.IsNull(cloningSession);

        var sourceReflection = instanceValuesToClone.Source.GetObjectReflection();
        var cloneReflection = instanceValuesToClone.Destination.GetObjectReflection();

        // Unlike the pair overload, this one forwards the given Values and OpenedFields between
        // the source and destination reflections.
        _instanceValueFieldsCopier.CopyInstanceValueFields(sourceReflection, instanceValuesToClone.Values, instanceValuesToClone.OpenedFields, cloneReflection, cloningSession);
    }
}
