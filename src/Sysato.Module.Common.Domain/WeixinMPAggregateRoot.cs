/*
 * Abstract base for WeixinMP entities: a long key plus the owning tenant's id.
 */
namespace Sysato.Module.Common.Domain
{
    public abstract class WeixinMPAggregateRoot
    {
        public long Id { get; set; }
        public long TenantId { get; set; }
    }
}
