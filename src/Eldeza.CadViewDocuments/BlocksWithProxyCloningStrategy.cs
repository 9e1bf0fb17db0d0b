/*
 * Lists two strategies for cloning blocks that contain proxies.
 */
namespace Eldeza.CadViewDocuments;

public enum BlocksWithProxyCloningStrategy {
  DontCloneNestedBlocks = 0,

  DontCloneAnyBlock = 1,
}
