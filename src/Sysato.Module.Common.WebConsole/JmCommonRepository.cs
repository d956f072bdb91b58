/*
 * Reads and changes WeChat entities through an EF Core context, and limits queries and new rows to
 * the current tenant when one is set.
 */
using System.Linq;
using Sysato.Module.Common.Domain;
using Sysato.Tenant;
using Microsoft.EntityFrameworkCore;
using Moonlit;
using Moonlit.Data;

namespace Sysato.Module.Common.WebConsole
{
    public class JmCommonRepository<TDbContext> : IJmCommonRepository where TDbContext : DbContext
    {
        private readonly TDbContext _dbContext;
        private readonly IWeixinMPQueryableFilter _weixinMpQueryableFilter;
        private readonly ICurrentTenant _currentTenant;


        public JmCommonRepository(TDbContext dbContext, IWeixinMPQueryableFilter weixinMpQueryableFilter, ICurrentTenant currentTenant)
        {
            _dbContext = dbContext;
            _weixinMpQueryableFilter = weixinMpQueryableFilter;
            _currentTenant = currentTenant;
        }

        public IQueryable<T> Query<T>() where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain
        {
            var query = _dbContext.Set<T>().AsQueryable();
            // With no tenant id, no tenant condition is added, so rows of all tenants come back
            // before the shared filter runs.
            if (_currentTenant.TenantId.HasValue)
            {
                query = query.Where(x => x.TenantId == _currentTenant.TenantId);
            }
            return _weixinMpQueryableFilter.Filter(query);
        }

        public void Delete<T>(T entity) where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain
        {
            // This only sets the tracking state; the row is removed when the context is saved.
            _dbContext.Entry(entity).State = EntityState.Deleted;
        }

        public void Add<T>(T entity) where T : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain
        {
            if (entity is IWeixinMPDomain weixinMpDomain)
            {
                // CreatedAt is stamped from SystemClock.Now, overwriting any value the caller set.
                weixinMpDomain.CreatedAt = SystemClock.Now;
            }
            if (_currentTenant.TenantId.HasValue)
            {
                entity.TenantId = _currentTenant.TenantId.Value;
            }
            // As with Delete, nothing is written until SaveChanges runs on the context.
            _dbContext.Entry(entity).State = EntityState.Added;
        }
    }
}
