/*
 * Pass-through filter that returns the query unchanged, so no extra conditions are applied.
 */
using System.Linq;
using Sysato.Module.Common.Domain;

namespace Sysato.Module.Common.WebConsole
{
    public class DefaultWeixinMpQueryableFilter : IWeixinMPQueryableFilter
    {
        public IQueryable<T> Filter<T>(IQueryable<T> query) where T : WeixinMPAggregateRoot
        {
            return query;
        }
    }
}
