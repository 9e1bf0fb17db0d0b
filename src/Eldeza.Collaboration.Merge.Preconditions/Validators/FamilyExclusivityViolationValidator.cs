/*
 * Checks product family exclusivity in both merge commits. While each commit is examined, a
 * violation in any product that is not deprecated adds one error at once. Deprecated products are
 * recorded in per-commit state, together with their names when they violate. Once both commits are
 * in, a deprecated product with a violation in one commit that is not deprecated in the other
 * commit yields a warning. The collected sets are cleared after that check, so the next round
 * starts empty.
 */
using Eldeza.Collaboration.Merge.Data;
using Eldeza.Functional;
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.Families;
using Eldeza.ModelsRepository.Objects;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;
using Eldeza.ModelsRepository.Views;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Collaboration.Merge.Preconditions.Validators;

internal sealed class FamilyExclusivityViolationValidator : MergePreconditionValidatorBase
{
    private readonly FamilyFacadeId _deprecatedObjectFacadeId;
    private readonly HashSet<ModelId> _localDeprecatedProducts = new();
    private readonly Dictionary<ModelId, string> _localDeprecatedProductsWithViolation = new();
    private readonly HashSet<ModelId> _otherDeprecatedProducts = new();
    private readonly Dictionary<ModelId, string> _otherDeprecatedProductsWithViolation = new();

    public FamilyExclusivityViolationValidator(IConcurrentFamilyFacadeSchema familyFacadeSchema)
    {
        Guard.ThrowIf.Argument.IsNull(familyFacadeSchema, nameof(familyFacadeSchema));
        // Facade id of the predefined deprecated-object family, used to tolerate a product whose
        // only exclusivity conflict is with that family.
        _deprecatedObjectFacadeId =
            ((IFamilyFacadeIdProvider)
                    familyFacadeSchema.GetPredefinedFamilyDescription(typeof(IDeprecatedObject)))
                .FacadeId;
    }

    protected override void ExamineLocalCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ExamineCommit(readAccess, notificationsBuilder, true);
    }

    protected override void ExamineOtherCommitImpl(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        Guard.ThrowIf.Argument.IsNull(readAccess, nameof(readAccess));
        ExamineCommit(readAccess, notificationsBuilder, false);
    }

    protected override void ExamineCollectedInfoImpl(
        MergeInitializationNotificationsBuilder notificationsBuilder)
    {
        // Products recorded in the local commit are reported before those recorded in the other
        // commit.
        ExamineCollectedInfoInCommit(notificationsBuilder, true);
        ExamineCollectedInfoInCommit(notificationsBuilder, false);
    }

    protected override void DropCollectedInfoImpl()
    {
        _localDeprecatedProducts.Clear();
        _localDeprecatedProductsWithViolation.Clear();
        _otherDeprecatedProducts.Clear();
        _otherDeprecatedProductsWithViolation.Clear();
    }

    private void ExamineCommit(IRepositoryReadAccess readAccess,
        MergeInitializationNotificationsBuilder notificationsBuilder, bool isLocal)
    {
        var precondition = false;

        var deprecatedProducts = isLocal ? _localDeprecatedProducts : _otherDeprecatedProducts;
        var deprecatedProductsWithViolation =
            isLocal ? _localDeprecatedProductsWithViolation : _otherDeprecatedProductsWithViolation;

        foreach (var product in readAccess.GetProducts(ObjectAccessStrategy.Any)
                     .ToReadOnly())
        {
            if (product.IsDeprecated())
            {
                deprecatedProducts.Add(product.ProductId);

                // Every deprecated product is recorded, but only those with a violation get a name
                // entry. Dictionary.Add throws if the same id appears twice in one commit.
                if (!FamilyExclusivityViolatedInProductOrView(product)) continue;

                var productId = product.ProductId;

                var name = readAccess.GetProduct(productId)
                    .GetProductName();

                deprecatedProductsWithViolation.Add(productId, name);
            }
            else if (!precondition && FamilyExclusivityViolatedInProductOrView(product))
            {
                precondition = true;

                var branch =
                    isLocal
                        ? Resources.Strings.InLocalBranch
                        : Resources.Strings.InOtherBranch;

                var description =
                    Resources.Strings.PreconditionViolationDescriptionFamilyExclusivityInAvailableProduct;

                var message = Resources.Strings.MergePreconditionFailed(branch, description);

                notificationsBuilder.AddError(message);
            }
        }
    }

    private bool FamilyExclusivityViolatedInProductOrView(IReadOnlyProduct product)
    {
        return FamilyExclusivityViolatedInProduct(product) ||
               product.ModelViewsRead.Any(FamilyExclusivityViolatedInView);
    }

    private bool FamilyExclusivityViolatedInProduct(IReadOnlyProduct product)
    {
        var composition = product.AsFamilyComposition();
        var deprecated = composition.BuildFamilyExclusivityViolations();

        // For the product itself, no violations gives false and two or more give true. A single
        // violation counts unless it is the deprecated-object family. For example, {deprecated
        // family} is false, while {deprecated family, X} and {X} are both true.
        if (!deprecated.HasNonEmptyValue()) return false;

        if (deprecated.Value.Count > 1) return true;

        return deprecated.Value.First() != _deprecatedObjectFacadeId;
    }

    private static bool FamilyExclusivityViolatedInView(IReadOnlyProductView productView)
    {
        // Views get no such exemption: any non-empty violation set counts.
        var deprecated = productView.AsFamilyComposition()
            .BuildFamilyExclusivityViolations();

        return deprecated.HasNonEmptyValue();
    }

    private void ExamineCollectedInfoInCommit(
        MergeInitializationNotificationsBuilder notificationsBuilder, bool isLocal)
    {
        // Lookup is in the opposite commit's deprecated set. A product recorded with a violation
        // here is reported only when it is not deprecated there, including when it is absent
        // there.
        var availableProducts = isLocal ? _otherDeprecatedProducts : _localDeprecatedProducts;

        var deprecatedProductsWithViolation =
            isLocal ? _localDeprecatedProductsWithViolation : _otherDeprecatedProductsWithViolation;

        var deprecatedBranch = isLocal
            ? Resources.Strings.InOtherBranch
            : Resources.Strings.InLocalBranch;

        var availableBranch = isLocal
            ? Resources.Strings.InLocalBranch
            : Resources.Strings.InOtherBranch;

        foreach (var (productId, name) in deprecatedProductsWithViolation)
        {
            if (availableProducts.Contains(productId)) continue;

            // The name is passed first, then the branch of the commit that recorded the violation,
            // then the opposite branch. These fill the template's placeholders by position.
            var message = Resources.Strings
                .PreconditionViolationDescriptionFamilyExclusivityInDeprecatedProduct(
                    name, availableBranch, deprecatedBranch);

            notificationsBuilder.AddWarning(message);
        }
    }
}
