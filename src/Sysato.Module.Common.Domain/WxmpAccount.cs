/*
 * A tenant-owned WeixinMP account entity with a name, an enabled flag and a creation time.
 */
using System;
using Moonlit.Data;

namespace Sysato.Module.Common.Domain
{
    public class WxmpAccount : WeixinMPAggregateRoot, IEntity<long>, IWeixinMPDomain
    {
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public DateTime CreatedAt { get; set; }
    }
}
