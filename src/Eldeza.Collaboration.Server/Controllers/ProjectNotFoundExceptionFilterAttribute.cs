/*
 * Turns a missing project into a 404 whose body is the exception message. Any other exception
 * passes through this filter unchanged and is left to the handling that comes after it.
 */
using Eldeza.Collaboration.ServerDataProvider;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Eldeza.Collaboration.Server.Controllers
{
    /// <summary>
    ///     Проекта нет на сервере: ответ 404 с текстом ошибки
    /// </summary>
    public sealed class ProjectNotFoundExceptionFilterAttribute : ExceptionFilterAttribute
    {
        public override void OnException(ExceptionContext context)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));

            if (context.Exception is ProjectNotFoundException exception)
            {
                context.Result = new NotFoundObjectResult(exception.Message);
            }
        }
    }
}
