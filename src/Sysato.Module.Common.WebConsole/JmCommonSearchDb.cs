/*
 * Builds queries over WeChat aggregate roots from an EF Core context and passes each one through
 * the registered queryable filter; unlike the repository, it adds no tenant condition.
 */
using System.Linq;
using Sysato.Module.Common.Domain;
using Microsoft.EntityFrameworkCore;

namespace Sysato.Module.Common.WebConsole
{
    public class JmCommonSearchDb<TDbContext> : IJmCommonSearchDb where TDbContext : DbContext
    {
        private readonly TDbContext _db;
        private readonly IWeixinMPQueryableFilter _weixinMpQueryableFilter;


        public JmCommonSearchDb(TDbContext db, IWeixinMPQueryableFilter weixinMpQueryableFilter)
        {
            _db = db;
            _weixinMpQueryableFilter = weixinMpQueryableFilter;
        }

        public IQueryable<T> GetQuery<T>() where T : WeixinMPAggregateRoot
        {
            var query = CreateQuery<T>();
            query = _weixinMpQueryableFilter.Filter(query);
            return query;
        }

        /// <summary>
        /// This is virtual so a subclass can supply another source; GetQuery filters whatever it
        /// returns.
        /// </summary>
        protected virtual IQueryable<T> CreateQuery<T>() where T : class
        {
            return _db.Set<T>();
        }
    }
}
