/*
 * Generic repository contract for querying, adding and deleting any type that is a WeixinMP
 * aggregate root, has a long key and has a creation time; the tests show both Query and Add follow
 * the current tenant.
 */
using System.Linq;
using Sysato.Module.Common.Domain;
using Moonlit.Data;

namespace Sysato.Module.Common.WebConsole
{
    public interface IJmCommonRepository
    {
        IQueryable<T> Query<T>() where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain;
        void Delete<T>(T entity) where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain;
        void Add<T>(T entity) where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain;
    }
}
