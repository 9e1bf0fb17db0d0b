/*
 * Lists three states for the content of a clip source view.
 */
namespace Eldeza.CadViewDocuments;

public enum ClipSourceViewContentStatus {
  Available,
  SourceBlockUnavailable,
  ReentrantDraw,
}
