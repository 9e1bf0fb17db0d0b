/*
 * Wraps the per-template matching results for several leader templates in one record.
 */
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Leaders;

public sealed record LeaderTemplatesMatchingInfo(ConstantList<LeaderTemplateMatchingInfo> Templates);
