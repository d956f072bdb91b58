// The sample host: does the Sysato web console's part, plugging the WeixinMP module in over SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Sysato.AspNetCore.WebConsole;
using Sysato.AspNetCore.WebConsole.Authorization;
using Sysato.AspNetCore.WebConsole.DynamicMenu;
using Sysato.Module.Common.Domain;
using Sysato.Module.Common.WebConsole.Extensions;
using Sysato.Module.Common.WebConsole.SysatoImpl;
using Sysato.SelectOptions;
using Sysato.Tenant;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.DependencyInjection;

// Every registration goes into this one collection before the provider is built at the scope line,
// so nothing added after that is resolvable.
var services = new ServiceCollection();
services.AddDbContext<SampleDbContext>(options => options.UseSqlite("Data Source=weixinmp.db"));
// The builder only carries the collection, so the module's extension registers straight into
// services.
new SampleWebConsoleBuilder(services).AddWeixinMPModule<SampleDbContext>(mp => mp.AddTenant<SingleTenant>());
// Each concrete ITransientDependency type in the module's assembly is registered under every
// interface it implements, which is how the data option providers become resolvable as
// IDataOptionProvider.
foreach (var type in typeof(WxmpWebConsoleModule).Assembly.GetTypes()
             .Where(t => !t.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(t)))
{
    foreach (var serviceType in type.GetInterfaces())
    {
        services.AddTransient(serviceType, type);
    }
}

// The scope owns scoped services such as the DbContext, and using disposes them when the program
// exits.
using var scope = services.BuildServiceProvider().CreateScope();
var provider = scope.ServiceProvider;
// EnsureCreated builds the schema from the context's two sets only when the database does not
// exist yet; it does not migrate an existing file.
provider.GetRequiredService<SampleDbContext>().Database.EnsureCreated();

// With no arguments the menu tree and permission groups are printed; otherwise args[0] names a
// data option alias and an optional args[1] is passed on to GetData.
if (args.Length == 0)
{
    var context = new BuildDynamicMenuDataContext();
    foreach (var menuBuilder in provider.GetServices<IDynamicMenuBuilder>())
    {
        menuBuilder.BuildDynamicMenu(context);
    }
    PrintMenus(context.Menus, "");
    foreach (var group in provider.GetServices<IPermissionProvider>().SelectMany(x => x.GetPermissionGroups()))
    {
        Console.WriteLine($"{group.Name}\t{group.DisplayName}");
        foreach (var permission in group.Permissions)
        {
            Console.WriteLine($"  {permission.Name}\t{permission.DisplayName}");
        }
    }
    return 0;
}

// Providers without a TypeAlias attribute yield null through ?. and never match; if two share an
// alias, the first resolved wins.
var dataOption = provider.GetServices<IDataOptionProvider>()
    .FirstOrDefault(x => x.GetType().GetCustomAttribute<TypeAliasAttribute>()?.Alias == args[0]);
if (dataOption == null)
{
    Console.WriteLine($"No data option has the alias {args[0]}");
    // An unknown alias exits with code 1; every other path returns 0.
    return 1;
}
foreach (var option in dataOption.GetData(args.Length > 1 ? args[1] : null))
{
    Console.WriteLine($"{option.Value}\t{option.Text}");
}
return 0;

// Recurses one level per child list, indenting two more spaces each time; a null Children list
// counts as empty, which ends the recursion at leaves.
static void PrintMenus(IEnumerable<DynamicMenuData> menus, string indent)
{
    foreach (var menu in menus)
    {
        Console.WriteLine($"{indent}{menu.Text}\t{menu.Path}");
        PrintMenus(menu.Children ?? new List<DynamicMenuData>(), indent + "  ");
    }
}

class SampleDbContext : DbContext
{
    public SampleDbContext(DbContextOptions<SampleDbContext> options) : base(options)
    {
    }

    public DbSet<WxmpAccount> WxmpAccounts { get; set; }
    public DbSet<WxmpMenuItem> WxmpMenuItems { get; set; }
}

// A single-tenant console: no tenant is set, so every row is the console's.
class SingleTenant : ICurrentTenant
{
    public long? TenantId => null;
}

class SampleWebConsoleBuilder : ISysatoWebConsoleBuilder
{
    public SampleWebConsoleBuilder(IServiceCollection services)
    {
        Services = services;
    }

    public IServiceCollection Services { get; }
}
