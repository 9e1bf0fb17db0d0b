/*
 * Immutable record pairing a constant list of stamp table requests with a constant set of table
 * kinds flagged as missing a template.
 */
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.Constant.Set;

namespace Eldeza.CadViewDocuments.Stamps;

internal sealed record StampTableRequests(
	ConstantList<StampTableRequest> Requests,
	ConstantSet<StampTableKind> TablesWithMissingTemplate);
