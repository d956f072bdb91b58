/*
 * Contract for WeixinMP entities that carry a settable creation time.
 */
using System;

namespace Sysato.Module.Common.Domain
{
    public interface IWeixinMPDomain
    {
        DateTime CreatedAt { get; set; }
    }
}
