/*
 * A tenant-owned menu item entity, tied to an account by WxmpAccountId, with its text and creation
 * time.
 */
using System;
using Moonlit.Data;

namespace Sysato.Module.Common.Domain
{
    public class WxmpMenuItem : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain
    {
        public long WxmpAccountId { get; set; }
        public string Text { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
