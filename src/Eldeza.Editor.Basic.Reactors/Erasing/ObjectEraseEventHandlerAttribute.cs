/*
 * Marker that ObjectEraseEventHandlerRegistrator scans for to find erase handler types.
 */
namespace Eldeza.Editor.Basic.Reactors.Erasing;

internal sealed class ObjectEraseEventHandlerAttribute : Attribute { }
