// Stand-in for the maker's presentation framework: the presenter contract, rebuilt from its
// callers (see DESIGN.md, "Presentation and navigation").
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Presentation.View
{
    /// <summary>
    /// What the navigation holds of a screen that it shows.
    /// </summary>
    public interface PresenterHandle : IDisposable
    {
        string Title { get; }
    }

    /// <summary>
    /// Handed to every step that runs.
    /// </summary>
    public sealed class PresentationExecutionContext
    {
    }

    public static class TaskSyncExtensions
    {
        /// <summary>
        /// Awaits the task and goes on in the caller's synchronization context.
        /// </summary>
        public static ConfiguredTaskAwaitable WithSync(this Task tarefa) => tarefa.ConfigureAwait(true);

        public static ConfiguredTaskAwaitable<T> WithSync<T>(this Task<T> tarefa) => tarefa.ConfigureAwait(true);
    }
}

namespace Solribex.Presentation.View.UseCase
{
    using Solribex.Presentation.View;

    /// <summary>
    /// A step that runs until Finish or FinishWithError ends it.
    /// </summary>
    public interface LifecycleStep<TIn, TOut>
    {
        Task<TOut> RunAsync(TIn input, PresentationExecutionContext context, CancellationToken cancellationToken = default);

        Task<bool> Finish(TOut result);

        Task<bool> FinishWithError(Exception exception);
    }

    /// <summary>
    /// A screen: a handle and a step, over its presentation model.
    /// </summary>
    public interface PresenterBase<TModel, TIn, TOut> : PresenterHandle, LifecycleStep<TIn, TOut>
    {
        TModel ModeloApresentacao { get; }
    }

    /// <summary>
    /// The model behind a screen: RunAsync gives a task that Finish or FinishWithError completes.
    /// </summary>
    public abstract class PresentationModelBase<TIn, TOut> : LifecycleStep<TIn, TOut>, INotifyPropertyChanged, IDisposable
    {
        private TaskCompletionSource<TOut> execucao;

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual Task<TOut> RunAsync(TIn input, PresentationExecutionContext context, CancellationToken cancellationToken = default)
        {
            var atual = new TaskCompletionSource<TOut>(TaskCreationOptions.RunContinuationsAsynchronously);
            execucao = atual;
            cancellationToken.Register(() => atual.TrySetCanceled(cancellationToken));
            return atual.Task;
        }

        public Task<bool> Finish(TOut result)
        {
            return Task.FromResult(execucao?.TrySetResult(result) ?? false);
        }

        public Task<bool> FinishWithError(Exception exception)
        {
            return Task.FromResult(execucao?.TrySetException(exception) ?? false);
        }

        public virtual void Dispose()
        {
        }

        protected void OnPropertyChanged([CallerMemberName] string propriedade = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propriedade));
        }

        protected void SetProperty<T>(ref T campo, T valor, [CallerMemberName] string propriedade = null)
        {
            if (!Equals(campo, valor))
            {
                campo = valor;
                OnPropertyChanged(propriedade);
            }
        }
    }
}
