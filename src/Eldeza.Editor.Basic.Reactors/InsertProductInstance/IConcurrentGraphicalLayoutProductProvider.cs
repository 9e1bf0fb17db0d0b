using System.Diagnostics.CodeAnalysis;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.Editor.Basic.Reactors.InsertProductInstance;

/// <summary>
/// There
/// are
/// requests
/// for
/// layout
/// for
/// <see cref="InsertProductInstanceCommand"/>created
/// from
/// non
/// project
/// context
/// (drawing
/// viewer,
/// block
/// editors),
/// therefore,
/// it
/// is
/// not
/// simple
/// to
/// track
/// project
/// updates
/// and
/// load
/// layout
/// when
/// there
/// are
/// a
/// lot
/// of
/// block
/// editors.
/// always
/// load
/// from
/// the
/// standard
/// to
/// simplify.
/// </summary>
internal interface IConcurrentGraphicalLayoutProductProvider
{
    /// <summary>
    /// Returns false when no standard layout of the given kind can be found or imported through the
    /// given access.
    /// </summary>
    bool TryGetGraphicalLayout(GraphicalLayoutKind graphicalLayoutKind, ICloningRepositoryAccess cloningAccess, [MaybeNullWhen(returnValue: false)] out IProduct graphicalLayoutProduct);
}
