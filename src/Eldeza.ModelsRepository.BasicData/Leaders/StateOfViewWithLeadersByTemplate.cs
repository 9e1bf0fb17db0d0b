using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.BasicData.Leaders;

/// <summary>
/// The template leader references of a view, with the test telling whether a product instance a
/// reference binds to exists in that view.
/// </summary>
public sealed record StateOfViewWithLeadersByTemplate(
    IReadOnlyList<ITemplateLeaderReference> TemplateLeaderReferences,
    Predicate<ProductInstanceId> DoesProductInstanceExistPredicate);
