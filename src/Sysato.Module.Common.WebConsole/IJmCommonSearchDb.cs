/*
 * Read-only query source for any WeixinMP aggregate root, without the repository's extra type
 * constraints.
 */
using System.Linq;
using Sysato.Module.Common.Domain;

namespace Sysato.Module.Common.WebConsole
{
    public interface IJmCommonSearchDb
    {
        IQueryable<T> GetQuery<T>() where T : WeixinMPAggregateRoot;
    }
}
