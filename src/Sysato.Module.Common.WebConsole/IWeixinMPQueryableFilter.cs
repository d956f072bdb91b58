/*
 * Hook applied to queries over WeixinMPAggregateRoot types, returning the query that callers then
 * use.
 */
using System.Linq;
using Sysato.Module.Common.Domain;

namespace Sysato.Module.Common.WebConsole
{
    public interface IWeixinMPQueryableFilter
    {
        IQueryable<T> Filter<T>(IQueryable<T> query)
            where T : WeixinMPAggregateRoot;
    }
}
