/*
 * A page that also serves as presenter and selector model: each selector and lifecycle member
 * forwards to the wrapped presentation model, so the page keeps no state of its own beyond it.
 * Each change the model raises is posted to the given SynchronizationContext. There the page
 * re-raises the change under the same property name and then lets the subclass react through
 * ModeloApresentacaoOnPropertyChanged. Because Post only queues the work, a model change reaches
 * the page only once that context runs its queue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Presentation.View;
using Solribex.Presentation.View.Components.Seletor;
using Solribex.Presentation.View.UseCase;
using Solribex.Validation;
using Xamarin.Forms;

namespace Solribex.Maquina.Controladores.Guide.View.Principal
{
    /// <summary>
    /// Base page of the vehicle selectors. The page itself is the selector model that its XAML
    /// hands to the Seletor: it forwards the contents to its presentation model, and hears the
    /// model's changes on its SynchronizationContext.
    /// </summary>
    public abstract class SeletorConfiguracaoApresentacaoVeiculo<T> : ContentPage, PresenterBase<T, Void, Void>, IModeloApresentacaoSeletor
        where T : PresentationModelBase<Void, Void>, IModeloApresentacaoSeletor
    {
        protected SeletorConfiguracaoApresentacaoVeiculo(T modeloApresentacao, SynchronizationContext synchronizationContext)
        {
            Requires.NotNull(modeloApresentacao, nameof(modeloApresentacao));
            ModeloApresentacao = modeloApresentacao;
            modeloApresentacao.PropertyChanged += (sender, e) => synchronizationContext.Post(_ =>
            {
                // Re-raising on the page first lets bindings to the page's Conteudos or
                // ConteudoAtual refresh before the subclass handler runs.
                OnPropertyChanged(e.PropertyName);
                ModeloApresentacaoOnPropertyChanged(sender, e);
            }, null);
        }

        public T ModeloApresentacao { get; }

        public IReadOnlyList<IModeloApresentacaoConteudoPrincipal> Conteudos => ModeloApresentacao.Conteudos;

        public IModeloApresentacaoConteudoPrincipal ConteudoAtual
        {
            get => ModeloApresentacao.ConteudoAtual;
            // The value goes straight to the model; the page hears of it only when the model
            // raises the change and the posted callback later runs.
            set => ModeloApresentacao.ConteudoAtual = value;
        }

        /// <summary>
        /// Implemented explicitly, so the handle's Title is the page's own Title and not anything
        /// taken from the model.
        /// </summary>
        string PresenterHandle.Title => Title;

        public void Dispose()
        {
        }

        public Task<bool> Finish(Void result) => ModeloApresentacao.Finish(result);

        public Task<bool> FinishWithError(Exception exception) => ModeloApresentacao.FinishWithError(exception);

        public Task<Void> RunAsync(Void input, PresentationExecutionContext context, CancellationToken cancellationToken = default) => ModeloApresentacao.RunAsync(input, context, cancellationToken);

        protected abstract void ModeloApresentacaoOnPropertyChanged(object sender, PropertyChangedEventArgs e);
    }
}
