using Eldeza.ModelsRepository.DataProvider;




namespace Eldeza.ModelsRepository.BasicData;



/// <summary>
///   Поставщик идентификаторов семейств на основе шаблонов, простоявляющий обёртку над внутренним классом <see cref = "FamiliesByTemplateIdsProvider" />
/// </summary>
public static partial class FamilyByTemplateIdProvider
{
    /// <summary>
    /// Number of context segments that CombineId pushes on top of the source family: the template
    /// marker, the product instance and the view. TryGetTemplateByFamilyId skips exactly this many
    /// to recover the template.
    /// </summary>
    const Int32 TemplatedFamilyContextLength = 3;

    static readonly InstanceContextId ObjectByLeaderTemplateContextId;
    static readonly InstanceContextId ObjectByViewTemplateContextId;

    /// <summary>
    /// Order matters: the view segment ends up on top so GetCurrentViewId can read it from
    /// TopObjectId, and the marker sits just under the original context.
    /// </summary>
    static FamilyId CombineId(FamilyId  familyId,
                              InstanceContextId specialContextId,
                              ProductInstanceId productInstanceId,
                              ViewId viewId)
    {
        var familyIdWithContext = familyId.AppendToTop(specialContextId);
        var withCustomProductInstanceId = familyIdWithContext.AppendToTop(productInstanceId.ToContextId());
        return withCustomProductInstanceId.AppendToTop(viewId.ToContextId());
    }
    /// <summary>
    ///   Создаёт идентификатор семейства для <see cref = "FamilyByTemplateKind.ByViewTemplate" />
    /// </summary>
    /// <exception cref = "AssertionFailedException">
    ///   Контекст исходного семейства не пуст, и семейство нельзя
    ///   представить семейством, задающимся через ведущий шаблон (см. <see cref = "IsFamilyByLeaderTemplate" />).
    /// </exception>
    public static  FamilyId CreateFamilyIdByViewTemplate(FamilyId familyId, ProductInstanceId productInstanceId, ViewId viewId)
    {
        // A view-template family may wrap a leader-template family, giving two nested template
        // layers; any other non-empty context is rejected.
        var assertionResult = familyId.IsContextEmpty || IsFamilyByLeaderTemplate(familyId);
        Guard.ThrowIf.Invariant.Failed(assertionResult, "View family context must be either empty or leader template");

        return CombineId(familyId, ObjectByViewTemplateContextId, productInstanceId, viewId);
    }

    /// <summary>
    ///   Создаёт идентификатор для <see cref = "FamilyByTemplateKind.ByLeaderTemplate" />
    /// </summary>
    /// <exception cref = "AssertionFailedException">
    ///   Контекст исходного семейства не пуст.
    /// </exception>
    public static FamilyId CreateFamilyIdByLeaderTemplate(FamilyId familyId, ProductInstanceId productInstanceId, ViewId viewId)
    {
        // Leader-template families can only be built from a family with no context, so they never
        // nest.
        var assertionResult = familyId.IsContextEmpty;
        Guard.ThrowIf.Invariant.Failed(assertionResult, "Leader family context must be empty");

        return CombineId(familyId, ObjectByLeaderTemplateContextId, productInstanceId, viewId);
    }

    /// <summary>
    ///   Возвращает идентификатор вида, заданный в идентификаторе семейства, задающегося с помощью шаблона.
    /// </summary>
    /// <exception cref = "AssertionFailedException">
    ///   <paramref name = "familyId" /> не является семейством,
    ///   задающимся с помощью шаблона.
    /// </exception>
    public static ViewId GetCurrentViewId(FamilyId familyId)
    {
        Guard.ThrowIf.Invariant.Failed(IsFamilyByTemplate(familyId), "Family is not by template");

        // Relies on CombineId having appended the view id last.
        return new(familyId.TopObjectId);
    }

    /// <summary>
    /// Walks the context path from its end and stops at the first view-template marker; leader
    /// markers seen before it are combined into the flags, so a view family built over a leader
    /// family reports both kinds.
    /// </summary>
    public static FamilyByTemplateKind GetTemplateKind(FamilyId familyId)
    {
        var context = familyId.ContextId;
        var kind = FamilyByTemplateKind.WithoutTemplate;
        foreach (var repositoryObjectId in context.RootPathId.Backward())
        {
            if (repositoryObjectId == FamiliesByTemplateIdsProvider.FamilyByViewTemplateId)
            {
                kind |= FamilyByTemplateKind.ByViewTemplate;
                break;
            }

            if (repositoryObjectId == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId)
            {
                kind |= FamilyByTemplateKind.ByLeaderTemplate;
            }
        }
        return kind;
    }
    /// <returns>
    ///   true, если семейство можно представить семейством, задающимся с помощью шаблона <see cref = "FamilyByTemplateKind" />,
    ///   иначе false.
    /// </returns>
    public static  Boolean IsFamilyByTemplate(FamilyId familyId)
    {
        var context = familyId.ContextId;
        // An empty context has no tail to read, so it is treated as not templated.
        if(context.IsEmpty()) return false;

        // Only the tail segment is checked, unlike IsFamilyByViewTemplate which scans the whole
        // path.
        var contextId = context.GetTailContextId();
        return contextId == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId || contextId ==FamiliesByTemplateIdsProvider.FamilyByViewTemplateId
            || contextId == FamiliesByTemplateIdsProvider.FamilyByTableStampPartId;
    }

    /// <returns>
    ///   true, если семейство можно представить семейством, задающимся через шаблон вида, иначе false.
    /// </returns>
    public static  Boolean IsFamilyByViewTemplate(FamilyId familyId)
    {
        foreach(var id in familyId.ContextId.RootPathId.Backward())
        {
            if(id==FamiliesByTemplateIdsProvider.FamilyByViewTemplateId)
                return true;
        }
        return false;
    }

    /// <returns>
    ///   true, если семейство можно представить семейством, задающимся через ведущий шаблон, иначе false.
    /// </returns>
    public static Boolean IsFamilyByLeaderTemplate(FamilyId familyId)
    {
        var context = familyId.ContextId;
        if(context.IsEmpty()) return false;

        var contextId = context.GetTailContextId();
        return contextId == FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId;
    }

    /// <summary>
    ///   Получает идентификатор семейства-шаблона по идентификатору семейства.
    /// </summary>
    /// <returns>
    ///   true, если семейство можно представить семейством, задающимся с помощью шаблона <see cref = "FamilyByTemplateKind" />, и идентификатор шаблона найден,
    ///   иначе false.
    /// </returns>
    public static Boolean TryGetTemplateByFamilyId(FamilyId familyId, out FamilyId templateId)
    {
        if (GetTemplateKind(familyId) == FamilyByTemplateKind.WithoutTemplate)
        {
            templateId = default;
            return false;
        }

        var path = familyId.ContextId.RootPathId;
        // Drops the marker, product instance and view segments; for a view family over a leader
        // family the result is still the leader-template family, not the bare source.
        path =path.Skip(TemplatedFamilyContextLength);
        templateId = new FamilyId(familyId.DataObjectId,InstanceContextId.FromPath(ref path));
        return true;
    }

    /// <summary>
    /// The marker contexts are built once from single-segment paths and reused by every CombineId
    /// call.
    /// </summary>
    static FamilyByTemplateIdProvider()
    {
        var path = new ContextPath(new[] { FamiliesByTemplateIdsProvider.FamilyByLeaderTemplateId });
        ObjectByLeaderTemplateContextId = InstanceContextId.FromPath(ref path);

        path = new(new[] { FamiliesByTemplateIdsProvider.FamilyByViewTemplateId });
        ObjectByViewTemplateContextId = InstanceContextId.FromPath(ref path);
    }
}
