/*
 * Marks a class for ViewIconResolverRegistrator to register as a view icon resolver.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace Eldeza.ProjectExplorer.ViewIconProvider
{
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public sealed class ViewIconResolverAttribute : Attribute
	{
	}
}
