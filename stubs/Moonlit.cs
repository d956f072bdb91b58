// Stand-in for the maker's Moonlit package, which no registry serves: only the members this module calls.
using System;

namespace Moonlit
{
    public class TypeAliasAttribute : Attribute
    {
        public TypeAliasAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; }
    }

    public class MoonlitValidationException : Exception
    {
        public MoonlitValidationException(string message) : base(message)
        {
        }
    }

    public static class SystemClock
    {
        public static DateTime Now => DateTime.Now;
    }
}

namespace Moonlit.DependencyInjection
{
    public interface ITransientDependency
    {
    }
}

namespace Moonlit.Data
{
    public interface IEntity<TKey>
    {
        TKey Id { get; }
    }
}
