/*
 * Internal adapter that passes through the wrapped web console builder's service collection, so
 * WeChat setup extensions register into the same container.
 */
using Sysato.AspNetCore.WebConsole;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.Module.Common.WebConsole
{
    internal class SysatoWebConsoleWeixinMpBuilder:ISysatoWebConsoleWeixinMPBuilder
    {
        private readonly ISysatoWebConsoleBuilder _sysatoWebConsoleBuilder;

        public SysatoWebConsoleWeixinMpBuilder(ISysatoWebConsoleBuilder sysatoWebConsoleBuilder)
        {
            _sysatoWebConsoleBuilder = sysatoWebConsoleBuilder;
        }


        public IServiceCollection Services => _sysatoWebConsoleBuilder.Services;
    }
}
