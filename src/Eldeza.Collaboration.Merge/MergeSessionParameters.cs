/*
 * Carries the session configuration as the single parameter the session factory receives when a
 * merge session is created.
 */
namespace Eldeza.Collaboration.Merge;

internal readonly record struct MergeSessionParameters(MergeSessionConfiguration SessionConfiguration);
