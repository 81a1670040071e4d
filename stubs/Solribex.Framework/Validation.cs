// Stand-in for the maker's framework: argument checks.
using System;

namespace Solribex.Validation
{
    public static class Requires
    {
        public static void NotNull<T>(T valor, string nome)
        {
            if (valor == null)
            {
                throw new ArgumentNullException(nome);
            }
        }
    }
}

namespace Solribex.Infraestrutura.Dependency
{
    /// <summary>
    /// Marks the constructor that the container uses.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    public sealed class InjectableAttribute : Attribute
    {
        public InjectableAttribute(string nome = null)
        {
        }
    }
}
