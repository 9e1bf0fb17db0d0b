/*
 * Pairs one input with the block controller that builds it, as a reusable task taken from an
 * object pool. Create takes an instance from the pool and fills it, Build passes the input to the
 * controller, and Return hands the task back, where the policy clears both fields. Tasks are equal
 * when their inputs and controllers are equal.
 */
using Microsoft.Extensions.ObjectPool;

namespace Eldeza.Pipeline.Implementation;

internal sealed class PipelineBuildTask<TInput> : IPipelineBuildTask, IEquatable<IPipelineBuildTask>
{
    /// <summary>
    /// There is one lazily created pool per closed TInput type, because a static field belongs to
    /// each generic instantiation.
    /// </summary>
    private static readonly Lazy<ObjectPool<PipelineBuildTask<TInput>>> PoolLazy =
        new(() => new DefaultObjectPoolProvider().Create(new PooledObjectPolicy()));

    private static ObjectPool<PipelineBuildTask<TInput>> Pool => PoolLazy.Value;

    private TInput _input;
    private IBlockController<TInput> _controller;

    private PipelineBuildTask()
    {
    }

    public static PipelineBuildTask<TInput> Create(TInput input, IBlockController<TInput> controller)
    {
        Guard.ThrowIf.Argument.IsNull(controller);
        Guard.ThrowIf.Argument.IsNull(input);
        
        var task = Pool.Get();

        task.Input = input;
        task.Controller = controller;

        return task;
    }

    public TInput Input
    {
        get
        {
            // For a reference-type input, this throws once Return has cleared the field.
            Guard.ThrowIf.Argument.IsNull(_input, nameof(Input));
            return _input;
        }
        private set => _input = value;
    }

    public IBlockController<TInput> Controller
    {
        get
        {
            // Throws once Return has set the controller to null.
            Guard.ThrowIf.Argument.IsNull(_controller, nameof(Controller));
            return _controller;
        }
        private set => _controller = value;
    }

    public void Build(CancellationToken cancellationToken)
    {
        Controller.Build(Input, cancellationToken);
    }

    /// <summary>
    /// Builds with CancellationToken.None, so the build cannot be cancelled.
    /// </summary>
    public void Build()
    {
        Controller.Build(Input, CancellationToken.None);
    }

    public void Return()
    {
        Pool.Return(this);
    }

    public override bool Equals(object? obj) => Equals(obj as IPipelineBuildTask);

    public bool Equals(IPipelineBuildTask? other)
    {
        if (other is null)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is PipelineBuildTask<TInput> task && EqualityComparer<TInput>.Default.Equals(Input, task.Input)
                                                       && Equals(Controller, task.Controller);
    }

    /// <summary>
    /// Combines the same two values Equals compares, so equal tasks hash alike.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Input, Controller);

    private sealed class PooledObjectPolicy : IPooledObjectPolicy<PipelineBuildTask<TInput>>
    {
        public PipelineBuildTask<TInput> Create() => new();

        public bool Return(PipelineBuildTask<TInput> task)
        {
            Guard.ThrowIf.Argument.IsNull(task);

            // Clearing the references stops a pooled task from keeping its input and controller
            // alive; returning true keeps the instance in the pool.
            task.Input = default!;
            task.Controller = null!;
            return true;
        }
    }
}
