using System;
using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData.Documentation;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Eldeza.ModelsRepository.Products;

namespace Eldeza.ServerUtils.Documentation;

public static class DocumentationSetProduct
{
	/// <summary>
	/// Finds a documentation projects instance in a specified documentation set product.
	/// </summary>
	/// <param name="documentationSet">A product that represents a documentation set.</param>
	/// <returns>A documentation projects instance in a specified documentation set product.</returns>
	/// <exception cref="InvalidOperationException">
	/// The documentation set does not have exactly one documentation project instance.
	/// </exception>
	public static IProductInstance GetDocumentationProjectInstance(IProduct documentationSet)
	{
		Guard.ThrowIf.Argument.IsNull(documentationSet);

		// Every match is collected instead of returning the first one, so that zero matches and
		// several matches are both reported as an error.
		List<IProductInstance> documentationProjectInstances = [];
		foreach(var instance in documentationSet.NestedInstances)
		{
			if(instance.ContainsPredefinedFamilies<IDocumentationProject>())
			{
				documentationProjectInstances.Add(instance);
			}
		}

		// Exactly one project instance is required; for example, a set holding two such instances
		// throws with the count 2 in the message.
		if(documentationProjectInstances.Count is not 1)
		{
			throw new InvalidOperationException(
				$"Documentation set {documentationSet.Id} must contain exactly one documentation project instance, "
				+ $"but contains {documentationProjectInstances.Count}");
		}

		return documentationProjectInstances[0];
	}

	/// <summary>
	/// Finds an instance of the <see cref="IDocumentationSetNumbering"/> family in the documentation
	/// set and returns a presence of this instance.
	/// </summary>
	/// <param name="documentationSet">A product that represents a documentation set.</param>
	/// <returns>A presence declaration for the documentation set numbering family.</returns>
	/// <exception cref="InvalidOperationException">
	/// The documentation set does not contain an instance of the <see cref="IDocumentationSetNumbering"/> family.
	/// </exception>
	public static ModelsRepository.PredefinedFamilies.ProductDescriptionDeclarations.Presence<IDocumentationSetNumbering> GetNumberingPresence(IProduct documentationSet)
	{
		Guard.ThrowIf.Argument.IsNull(documentationSet);

		// Throws InvalidOperationException through GetDocumentationProjectInstance when the set
		// does not hold exactly one project instance.
		var documentationProject = GetDocumentationProjectInstance(documentationSet);
		// Takes the numbering family even if it is not attached, so a presence can be returned for
		// a project that has not attached it yet.
		return documentationProject.GetTransientFamilyEvenIfNotAttached<IDocumentationSetNumbering>().AsPresence();
	}
}
