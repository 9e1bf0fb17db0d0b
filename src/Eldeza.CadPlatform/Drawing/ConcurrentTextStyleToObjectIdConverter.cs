/*
 * Resolves a text style to an ObjectId in the database supplied by an entity database provider, by
 * handing both to a text style id provider. One instance serves each lifetime scope that matches
 * IApplicationLifetimeTag.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Objects.Primitives;
using Eldeza.CadPlatform.CadObjectInheritors;

namespace Eldeza.CadPlatform.Drawing;

[InstancePerMatchingLifetimeScope(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentTextStyleToObjectIdConverter : IConcurrentTextStyleToObjectIdConverter
{
    private readonly IConcurrentTextStyleObjectIdProvider _textStyleObjectIdProvider;
    public ConcurrentTextStyleToObjectIdConverter(IConcurrentTextStyleObjectIdProvider textStyleObjectIdProvider)
    {
        Guard.ThrowIf.Argument.IsNull(textStyleObjectIdProvider, nameof(textStyleObjectIdProvider));

        _textStyleObjectIdProvider = textStyleObjectIdProvider;
    }
    public ObjectId Convert(IEntityDatabaseProvider databaseProvider, TextStyle textStyle)
    {
        Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));

        CadDatabaseCookie databaseCookie = databaseProvider.GetDatabase();

        // Whatever the provider returns, including its default for a style it cannot resolve, is
        // passed back unchanged.
        ObjectId textStyleId = _textStyleObjectIdProvider.GetTextStyleIdOrDefault(databaseCookie, textStyle);
        return textStyleId;
    }
}
