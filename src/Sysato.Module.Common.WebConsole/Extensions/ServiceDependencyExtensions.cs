/*
 * Registers the WeChat module's services on a web console builder for a given EF Core context
 * type, after it runs the caller's configuration callback.
 */
using Sysato.AspNetCore.WebConsole;
using Sysato.AspNetCore.WebConsole.Authorization;
using Sysato.AspNetCore.WebConsole.DynamicMenu;
using Sysato.Module.Common.WebConsole.SysatoImpl;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Sysato.Module.Common.WebConsole.Extensions
{
    public static class ServiceDependencyExtensions
    {
        public static ISysatoWebConsoleBuilder AddWeixinMPModule<TDbContext>(this ISysatoWebConsoleBuilder builder,
            System.Action<ISysatoWebConsoleWeixinMPBuilder> build)
            where TDbContext:DbContext
        {
            var config = new SysatoWebConsoleWeixinMpBuilder(builder);
             // The callback runs first, so services it registers, such as a custom
             // IWeixinMPQueryableFilter, win over the TryAddScoped defaults below.
             build.Invoke(config);

             config.Services.TryAddScoped(typeof(IJmCommonSearchDb),typeof(JmCommonSearchDb<TDbContext>));
             config.Services.TryAddScoped(typeof(IJmCommonRepository),typeof(JmCommonRepository<TDbContext>));
             config.Services.TryAddScoped(typeof(IWeixinMPQueryableFilter),typeof(DefaultWeixinMpQueryableFilter));
             // Plain AddScoped adds these next to any other permission providers and menu builders
             // instead of replacing them.
             config.Services.AddScoped<IPermissionProvider,WeixinMPPermissionProvider>();
            config.Services.AddScoped<IDynamicMenuBuilder,WeixinMPDynamicMenuBuilder>();

            return builder;
        }
    }
}
