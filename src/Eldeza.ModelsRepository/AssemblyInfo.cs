using System.Runtime.CompilerServices;

using Prisarix.Common.CodeConventions.Attributes;

[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.BasicData")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.CommandConnection.Access")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.CommandConnection.Transaction")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.DataProviderAccess")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.InternalModels")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Merge.Controller")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.PredefinedFamilies")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.PredefinedProperties")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test.Old")]

[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test.Interceptors")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test.Workflow")]

[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test.Utils")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Utils.TestAlgorithms")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Test.Utils.DynamicProxy")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.ExampleModel")]

[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Merge")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Merge.Controller")]
[assembly: InternalsVisibleTo("Eldeza.ModelsRepository.Merge.UnitTests")]
[assembly: List(Justification.CodeConvention, "S3011:Reflection should not be used to increase accessibility of classes, methods, or fields", Scope = "namespaceanddescendants", Target = "~N:Eldeza.ModelsRepository")]
