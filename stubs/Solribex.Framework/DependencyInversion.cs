// Stand-in for the maker's dependency-inversion framework; hands the work on to
// Microsoft.Extensions.DependencyInjection.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Framework.Infraestrutura.DependencyInversion
{
    /// <summary>
    /// One registration of a class, and of the abstractions it is also served as.
    /// </summary>
    public sealed class ContainerRegistration
    {
        internal readonly Func<IServiceProvider, object> fabrica;

        public ContainerRegistration(Type tipo, ServiceLifetime duracao, IEnumerable<Type> abstracoes = null, Func<IServiceProvider, object> fabrica = null)
        {
            this.fabrica = fabrica;
            Tipo = tipo;
            Duracao = duracao;
            Abstracoes = (abstracoes ?? Enumerable.Empty<Type>()).ToArray();
        }

        public Type Tipo { get; }

        public ServiceLifetime Duracao { get; }

        public IReadOnlyList<Type> Abstracoes { get; }

        internal void Registrar(IServiceCollection servicos)
        {
            servicos.Add(fabrica == null ? new ServiceDescriptor(Tipo, Tipo, Duracao) : new ServiceDescriptor(Tipo, fabrica, Duracao));
            foreach (var abstracao in Abstracoes)
            {
                // Each abstraction hands out the class's own registration, so a singleton stays one
                // instance under every type it is served as.
                servicos.Add(new ServiceDescriptor(abstracao, provedor => provedor.GetRequiredService(Tipo), Duracao));
            }
        }
    }

    public static class ContainerRegistrationExtensions
    {
        /// <summary>
        /// Serves each class also under every interface it implements.
        /// </summary>
        public static IEnumerable<ContainerRegistration> WithAbstractions(this IEnumerable<ContainerRegistration> registros)
        {
            return registros.Select(r => new ContainerRegistration(r.Tipo, r.Duracao, r.Tipo.GetInterfaces()
                .Where(i => i != typeof(IDisposable)), r.fabrica));
        }
    }

    public abstract class ContainerBuilder
    {
        public abstract IEnumerable<ContainerRegistration> Registrations { get; }

        public IServiceProvider Build()
        {
            var servicos = new ServiceCollection();
            foreach (var registro in Registrations)
            {
                registro.Registrar(servicos);
            }
            return servicos.BuildServiceProvider();
        }
    }

    /// <summary>
    /// A builder whose registrations are fixed when it is made, either given directly or joined
    /// from other builders in their order.
    /// </summary>
    public class ImmutableContainerBuilder : ContainerBuilder
    {
        private readonly IReadOnlyList<ContainerRegistration> registros;

        public ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registros)
        {
            this.registros = registros.ToArray();
        }

        public ImmutableContainerBuilder(IEnumerable<ContainerBuilder> construtores)
            : this(construtores.SelectMany(c => c.Registrations))
        {
        }

        public override IEnumerable<ContainerRegistration> Registrations => registros;

        protected static ContainerRegistration CreateSingleton<T>()
        {
            return new ContainerRegistration(typeof(T), ServiceLifetime.Singleton);
        }

        protected static ContainerRegistration CreateTransient<T>()
        {
            return new ContainerRegistration(typeof(T), ServiceLifetime.Transient);
        }
    }
}
