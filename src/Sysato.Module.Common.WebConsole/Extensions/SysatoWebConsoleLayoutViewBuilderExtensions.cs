/*
 * Registers the class that gives the current tenant as a scoped ICurrentTenant; the generic form
 * forwards to the Type-based one.
 */
using System;
using Sysato.Tenant;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;

namespace Sysato.Module.Common.WebConsole.Extensions
{
    public static class SysatoWebConsoleLayoutViewBuilderExtensions
    {
        public static ISysatoWebConsoleWeixinMPBuilder AddTenant<TCurrentTenantImpl>(this ISysatoWebConsoleWeixinMPBuilder builder)
            where TCurrentTenantImpl:ICurrentTenant
        {
            return builder.AddTenant(typeof(TCurrentTenantImpl));
        }

        public static ISysatoWebConsoleWeixinMPBuilder AddTenant(this ISysatoWebConsoleWeixinMPBuilder builder,Type tenantType)
        {
            // A type that does not implement ICurrentTenant raises a validation exception naming
            // both types, and nothing is registered.
            if (!typeof(ICurrentTenant).IsAssignableFrom(tenantType))
            {
                throw new MoonlitValidationException(tenantType.FullName+"必须实现"+typeof(ICurrentTenant).FullName+"接口");
            }
            // Each call adds another registration, and the container resolves the one added last.
            builder.Services.AddScoped(typeof(ICurrentTenant),tenantType);
            return builder;
        }
    }
}
