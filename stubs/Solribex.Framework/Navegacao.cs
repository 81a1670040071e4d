// Stand-in for the maker's presentation framework: navigation, synchronized commands and the view
// registrations that the host gives (see DESIGN.md, "Presentation and navigation").
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Extensions.DependencyInjection;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Solribex.Presentation.View.UseCase;
using Xamarin.Forms;

namespace Solribex.Presentation.View
{
    /// <summary>
    /// Opens screens: resolves the presenter of a presentation model, shows it, runs it and
    /// removes it when its run ends.
    /// </summary>
    public class NavigationController
    {
        private readonly IServiceProvider servicos;

        public NavigationController(IServiceProvider servicos)
        {
            this.servicos = servicos;
        }

        public Task<Void> NavigateAsync<TModel>(CancellationToken cancellationToken = default)
        {
            return NavigateAsync<TModel, Void, Void>(Void.Value, cancellationToken);
        }

        /// <summary>
        /// Shows the screen of <typeparamref name="TModel"/> on top (a pop-up on the pop-up stack,
        /// any other page on the application's navigation page) and gives the result of its run.
        /// A screen that leaves the stack by other means (a background tap, the back button)
        /// finishes its run.
        /// </summary>
        public async Task<TOut> NavigateAsync<TModel, TIn, TOut>(TIn input, CancellationToken cancellationToken = default)
        {
            var apresentador = servicos.GetRequiredService<PresenterBase<TModel, TIn, TOut>>();
            var pagina = (Page)apresentador;
            var execucao = apresentador.RunAsync(input, new PresentationExecutionContext(), cancellationToken);
            EventHandler<PopupPage> aoSair = (_, saiu) =>
            {
                if (saiu == pagina)
                {
                    apresentador.Finish(default);
                }
            };

            INavigation navegacao = Application.Current.MainPage.Navigation;
            if (pagina is PopupPage popup)
            {
                PopupNavigation.Instance.Popped += aoSair;
                _ = PopupNavigation.Instance.PushAsync(popup);
            }
            else
            {
                await navegacao.PushAsync(pagina);
                pagina.SendAppearing();
            }

            try
            {
                return await execucao;
            }
            finally
            {
                PopupNavigation.Instance.Popped -= aoSair;
                if (pagina is PopupPage aberto)
                {
                    await PopupNavigation.Instance.RemovePageAsync(aberto);
                }
                else if (navegacao.NavigationStack.Contains(pagina))
                {
                    pagina.SendDisappearing();
                    navegacao.RemovePage(pagina);
                }
            }
        }
    }

    public enum SynchronizationBehavior
    {
        /// <summary>
        /// An execution asked for while one runs is dropped.
        /// </summary>
        OneAtTime
    }

    /// <summary>
    /// A command that runs one execution at a time and goes on in the caller's synchronization
    /// context.
    /// </summary>
    public class SynchronizedCommand : ICommand, IDisposable
    {
        private readonly Func<Task> acao;
        private bool executando;
        private bool descartado;

        public SynchronizedCommand(Func<Task> acao, SynchronizationBehavior comportamento = SynchronizationBehavior.OneAtTime, bool continueOnCapturedContext = true)
        {
            this.acao = acao;
        }

        public SynchronizedCommand(Action acao)
            : this(() => { acao(); return Task.CompletedTask; })
        {
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return !descartado && !executando;
        }

        public async void Execute(object parameter)
        {
            if (!CanExecute(null))
            {
                return;
            }
            MudarExecucao(true);
            try
            {
                await acao().ConfigureAwait(true);
            }
            finally
            {
                MudarExecucao(false);
            }
        }

        public void Dispose()
        {
            descartado = true;
        }

        private void MudarExecucao(bool valor)
        {
            executando = valor;
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace Solribex.Presentation.View.XamarinForms.DependencyInversion
{
    using System.Collections.Generic;
    using Solribex.Framework.Infraestrutura.DependencyInversion;

    /// <summary>
    /// Registers what the views take in their constructors and the host gives: the navigation and
    /// the host's synchronization context (the one current when the container is built).
    /// </summary>
    public class XamarinFormsViewContainerBuilder : ContainerBuilder
    {
        public XamarinFormsViewContainerBuilder(bool useNestedContainer)
        {
        }

        public override IEnumerable<ContainerRegistration> Registrations => new[]
        {
            new ContainerRegistration(typeof(NavigationController), ServiceLifetime.Singleton),
            new ContainerRegistration(typeof(SynchronizationContext), ServiceLifetime.Singleton,
                fabrica: _ => SynchronizationContext.Current ?? new SynchronizationContext()),
        };
    }
}
