using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Eldeza.CadPlatform.Cookies;
using Eldeza.CadViewDocuments;
using Eldeza.CadViewEntities;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.CadInterop.Objects;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.CadInterop.Services;
using Prisarix.Extensions;

namespace Eldeza.CadCommands.Utils;

/// <summary>
/// Finds the view representation a drawing object shows: only the space rigid view entities carry one.
/// </summary>
public static class ViewRepresentationProvider
{
    /// <summary>
    /// Opens the object for read and gives its representation of type T; false for an object that does not open as a
    /// view entity or shows another kind of representation.
    /// </summary>
    public static bool TryGetViewRepresentation<T>(this OpenCadObjectService openService, ObjectId objectId,
        [MaybeNullWhen(false)] out T viewRepresentation)
        where T : IViewRepresentation
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

        viewRepresentation = default;
        if (!openService.TryOpen(objectId, OpenMode.ForRead, out SpaceRigidViewEntity? viewEntity))
        {
            return false;
        }

        using var viewEntityCookie = viewEntity.ToCookie();
        return viewEntity.TryGetViewRepresentation(out viewRepresentation);
    }

    /// <summary>
    /// Opens the object for read and gives its representation when it shows a family placed by one of the allowed template
    /// kinds (Eldeza.CadViewDocuments's extension); false for an object that does not open as a view entity or shows no such family.
    /// </summary>
    public static bool TryGetTemplatedFamilyViewRepresentation(this OpenCadObjectService openService, ObjectId objectId,
        FamilyByTemplateKind allowedTemplateKinds, [MaybeNullWhen(false)] out IViewRepresentation viewRepresentation)
    {
        Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));

        viewRepresentation = null;
        if (!openService.TryOpen(objectId, OpenMode.ForRead, out SpaceRigidViewEntity? viewEntity))
        {
            return false;
        }

        using var viewEntityCookie = viewEntity.ToCookie();
        return viewEntity.TryGetTemplatedFamilyViewRepresentation(allowedTemplateKinds, out viewRepresentation);
    }

    /// <summary>
    /// Whether an object already open shows a family placed by one of the allowed template kinds.
    /// </summary>
    public static bool IsTemplatedFamilyViewRepresentation(ICadDbObject cadDbObject, FamilyByTemplateKind allowedTemplateKinds)
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObject, nameof(cadDbObject));

        return cadDbObject is SpaceRigidViewEntity viewEntity && viewEntity.TryGetTemplatedFamilyViewRepresentation(allowedTemplateKinds, out _);
    }

    /// <summary>
    /// The representation of type T of an object already open.
    /// </summary>
    public static bool TryGetViewRepresentation<T>(ICadDbObject cadDbObject, [MaybeNullWhen(false)] out T viewRepresentation)
        where T : IViewRepresentation
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObject, nameof(cadDbObject));

        if (cadDbObject is not SpaceRigidViewEntity viewEntity)
        {
            viewRepresentation = default;
            return false;
        }

        return viewEntity.TryGetViewRepresentation(out viewRepresentation);
    }

    /// <summary>
    /// The representation of type T of the one object given; false for none, several, or one of another kind.
    /// </summary>
    public static bool TryGetSingleViewRepresentation<T>(IEnumerable<ICadDbObject> cadDbObjects,
        [MaybeNullWhen(false)] out T viewRepresentation)
        where T : IViewRepresentation
    {
        Guard.ThrowIf.Argument.IsNull(cadDbObjects, nameof(cadDbObjects));

        if (!cadDbObjects.TryGetSingle(out var cadDbObject))
        {
            viewRepresentation = default;
            return false;
        }

        return TryGetViewRepresentation(cadDbObject, out viewRepresentation);
    }
}
