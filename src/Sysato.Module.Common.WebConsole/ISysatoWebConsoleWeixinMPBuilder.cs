/*
 * Exposes the service collection that WeChat module setup extensions register into.
 */
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.Module.Common.WebConsole
{
    public interface ISysatoWebConsoleWeixinMPBuilder
    {
        IServiceCollection Services { get; }
    }
}
