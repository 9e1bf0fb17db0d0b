#nullable enable

using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.ModelsRepository.BasicData.Documentation;

public sealed class DocumentationSetContent
{
  private readonly ConstantSet<DocumentationSubtype> _subtypes;


  public DocumentationSetContent( ConstantSet<DocumentationSubtype> subtypes )
  {
    // A default-initialised set is rejected here, so the field is always a valid set.
    Guard.ThrowIf.Argument.IsStructNotInitialized( subtypes.IsValid );
    _subtypes = subtypes;
  }

  /// <summary>
  /// True when the set holds both main set sheets and main set documents, which one set must not mix.
  /// </summary>
  public bool IsMixed => _subtypes.Contains( DocumentationSubtype.MainSetSheet ) && _subtypes.Contains( DocumentationSubtype.MainSetDocument );

  /// <summary>
  /// Whether a view of <paramref name="subtype"/> may join the set: a main set sheet not where main set documents are,
  /// a main set document not where main set sheets are; any other view always.
  /// </summary>
  public bool CanAdd( DocumentationSubtype subtype ) => subtype switch
  {
    DocumentationSubtype.MainSetSheet => !_subtypes.Contains( DocumentationSubtype.MainSetDocument ),
    DocumentationSubtype.MainSetDocument => !_subtypes.Contains( DocumentationSubtype.MainSetSheet ),
    _ => true,
  };
}
