/*
 * Each channel and the layer flag is nullable, so a query can leave any of them unset.
 */
namespace Eldeza.Editor.Basic.Events.PropertyChanging;

public sealed record ColorQuery(byte? Red, byte? Green, byte? Blue, byte? Alpha, bool? IsByLayer);
