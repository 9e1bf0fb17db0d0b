/*
 * Result records: one for an instance that matches a template, with its product name and an
 * already-attached flag, and one for an instance that does not match, listing its family
 * mismatches and a graphical-layout flag.
 */
using Eldeza.ModelsRepository.DataProvider;
using Guard;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.Editor.Basic.Events.Leaders;

public sealed record InstanceMatchingLeaderTemplate(
    ProductInstanceId Id,
    string ProductName,
    bool LeaderAlreadyAttached
);

public sealed record InstanceNotMatchedToLeaderTemplateInfo(
    ConstantList<FamiliesMismatchInfo> FamilyMismatches,
    bool IsGraphicalLayout
);
