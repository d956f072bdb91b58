/*
 * Exercises the WeixinMP module's registrations and services against an in-memory SQLite database.
 * Most tests call Start, which opens the shared connection, registers the context and module,
 * builds a scoped provider, sets the test tenant's id, creates the schema and seeds two accounts
 * and two menu items split between tenants 1 and 2. A test that needs extra registrations adds
 * them to _services before calling Start, because the provider is built from the collection at
 * that point. Options finds a data option provider by alias and flattens its output to
 * "value:text" strings for comparison.
 */
using System;
using System.Linq;
using System.Reflection;
using Sysato.AspNetCore.WebConsole;
using Sysato.AspNetCore.WebConsole.Authorization;
using Sysato.AspNetCore.WebConsole.DynamicMenu;
using Sysato.Module.Common.Domain;
using Sysato.Module.Common.WebConsole;
using Sysato.Module.Common.WebConsole.Extensions;
using Sysato.Module.Common.WebConsole.SysatoImpl;
using Sysato.SelectOptions;
using Sysato.Tenant;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Moonlit;
using Moonlit.DependencyInjection;
using Xunit;

namespace Sysato.Module.Common.WebConsole.Tests
{
    public class ModuleTests : IDisposable
    {
        /// <summary>
        /// An in-memory SQLite database lives only while its connection stays open, so the context
        /// is handed this connection rather than a connection string, and Dispose closes it after
        /// the test.
        /// </summary>
        private readonly SqliteConnection _connection = new SqliteConnection("DataSource=:memory:");
        private readonly ServiceCollection _services = new ServiceCollection();
        /// <summary>
        /// Null until Start builds it; Get depends on it.
        /// </summary>
        private IServiceProvider _provider;

        public void Dispose() => _connection.Dispose();

        private T Get<T>() => _provider.GetRequiredService<T>();

        private void Start(long? tenantId = null)
        {
            _connection.Open();
            _services.AddDbContext<TestDbContext>(x => x.UseSqlite(_connection));
            new TestWebConsoleBuilder(_services).AddWeixinMPModule<TestDbContext>(mp => mp.AddTenant<TestTenant>());
            foreach (var type in typeof(WxmpWebConsoleModule).Assembly.GetTypes()
                         .Where(t => !t.IsAbstract && typeof(ITransientDependency).IsAssignableFrom(t)))
            {
                // The sample host registers each scanned type under all of its interfaces, but
                // here each type is registered only as IDataOptionProvider.
                _services.AddTransient(typeof(IDataOptionProvider), type);
            }
            // Later Gets in the same test resolve from this scope, so they share one scoped
            // DbContext.
            _provider = _services.BuildServiceProvider().CreateScope().ServiceProvider;
            ((TestTenant)Get<ICurrentTenant>()).TenantId = tenantId;
            var db = Get<TestDbContext>();
            db.Database.EnsureCreated();
            // The tests expect the accounts to get ids 1 and 2 in this order; the menu items'
            // WxmpAccountId values point at those ids.
            db.AddRange(new WxmpAccount { Name = "Shop", IsEnabled = true, TenantId = 1 },
                new WxmpAccount { Name = "Old", TenantId = 2 },
                new WxmpMenuItem { WxmpAccountId = 1, Text = "Order", TenantId = 1 },
                new WxmpMenuItem { WxmpAccountId = 2, Text = "Archive", TenantId = 2 });
            db.SaveChanges();
        }

        /// <summary>
        /// Single throws if no provider, or more than one, carries the alias, and without ?. any
        /// registered provider that lacks TypeAlias makes the lookup throw.
        /// </summary>
        private string[] Options(string alias, string args = null) => _provider.GetServices<IDataOptionProvider>()
            .Single(x => x.GetType().GetCustomAttribute<TypeAliasAttribute>().Alias == alias)
            .GetData(args).Select(x => $"{x.Value}:{x.Text}").ToArray();

        [Fact]
        public void AddWeixinMPModuleRegistersTheModule()
        {
            Start();
            Assert.IsType<TestTenant>(Get<ICurrentTenant>());
            Assert.IsType<JmCommonSearchDb<TestDbContext>>(Get<IJmCommonSearchDb>());
            Assert.IsType<JmCommonRepository<TestDbContext>>(Get<IJmCommonRepository>());
            Assert.IsType<DefaultWeixinMpQueryableFilter>(Get<IWeixinMPQueryableFilter>());
            Assert.IsType<WeixinMPPermissionProvider>(Get<IPermissionProvider>());
            Assert.IsType<WeixinMPDynamicMenuBuilder>(Get<IDynamicMenuBuilder>());
        }

        [Fact]
        public void AddTenantRegistersOnlyACurrentTenant()
        {
            var builder = new TestWebConsoleBuilder(_services);
            // Start is never called here, so the raw descriptors are inspected; after this call
            // exactly one ICurrentTenant registration must exist.
            builder.AddWeixinMPModule<TestDbContext>(mp => mp.AddTenant(typeof(TestTenant)));
            Assert.Equal(typeof(TestTenant), _services.Single(x => x.ServiceType == typeof(ICurrentTenant)).ImplementationType);
            // A type that does not implement ICurrentTenant must be rejected with
            // MoonlitValidationException, and the expected message names both the rejected type
            // and the interface.
            var error = Assert.Throws<MoonlitValidationException>(
                () => builder.AddWeixinMPModule<TestDbContext>(mp => mp.AddTenant(typeof(string))));
            Assert.Equal("System.String必须实现Sysato.Tenant.ICurrentTenant接口", error.Message);
        }

        [Fact]
        public void DataOptionsListAccountsEnabledAccountsAndAnAccountsMenuItems()
        {
            Start();
            Assert.Equal(new[] { "1:Shop", "2:Old" }, Options("WxmpAccountDataOption"));
            Assert.Equal(new[] { "1:Shop" }, Options("WxmpAccountEnabledDataOption"));
            // The argument "2" selects account 2's menu items, while a non-numeric argument gives
            // an empty list instead of an error.
            Assert.Equal(new[] { "2:Archive" }, Options("WxmpMenuItemDataOption", "2"));
            Assert.Empty(Options("WxmpMenuItemDataOption", "abc"));
        }

        [Fact]
        public void PermissionProviderGivesTheThreeGroups()
        {
            Start();
            var groups = Get<IPermissionProvider>().GetPermissionGroups()
                .Select(g => g.Name + "=" + string.Join(",", g.Permissions.Select(p => p.Name)));
            // The groups must come in this order, and only the menu item group has a second
            // permission.
            Assert.Equal(new[] { "weixinmp/wxmpaccount=manage", "weixinmp/wxmpsubscriptionevent=manage",
                "weixinmp/wxmpmenuitem=manage,refreshmenu" }, groups);
        }

        [Fact]
        public void MenuBuilderAddsTheWeixinMPMenu()
        {
            Start();
            var context = new BuildDynamicMenuDataContext();
            Get<IDynamicMenuBuilder>().BuildDynamicMenu(context);
            // There must be exactly one top-level menu, and its three children keep this path
            // order.
            var menu = Assert.Single(context.Menus);
            Assert.Equal("/weixinmp", menu.Path);
            Assert.Equal(new[] { "/weixinmp/account", "/weixinmp/subscriptionevent", "/weixinmp/menuitem" },
                menu.Children.Select(x => x.Path));
        }

        [Fact]
        public void RepositoryQueriesAllRowsWhenNoTenantIsSet()
        {
            Start();
            Assert.Equal(2, Get<IJmCommonRepository>().Query<WxmpAccount>().Count());
        }

        [Fact]
        public void RepositoryKeepsToTheCurrentTenant()
        {
            // With tenant 2 set, only the "Old" account is visible. The added item sets neither
            // TenantId nor CreatedAt, so the final assertions show that the repository fills
            // TenantId from the current tenant and stamps CreatedAt between the two clock
            // readings. Deleting "Archive" leaves "New" as the only tenant-2 row once the context
            // saves.
            Start(2);
            var repository = Get<IJmCommonRepository>();
            Assert.Equal("Old", Assert.Single(repository.Query<WxmpAccount>()).Name);
            var before = DateTime.Now;
            repository.Add(new WxmpMenuItem { WxmpAccountId = 2, Text = "New" });
            repository.Delete(repository.Query<WxmpMenuItem>().Single(x => x.Text == "Archive"));
            Get<TestDbContext>().SaveChanges();
            var added = Assert.Single(Get<TestDbContext>().WxmpMenuItems.Where(x => x.TenantId == 2));
            Assert.Equal("New", added.Text);
            Assert.InRange(added.CreatedAt, before, DateTime.Now);
        }

        [Fact]
        public void AQueryableFilterTheHostRegistersNarrowsTheDataOptions()
        {
            // This is added before Start, so it precedes the module's registrations. The expected
            // "1:Shop" shows that the data option applies this host filter rather than the default
            // one.
            _services.AddScoped<IWeixinMPQueryableFilter, TenantOneFilter>();
            Start();
            Assert.Equal(new[] { "1:Shop" }, Options("WxmpAccountDataOption"));
        }

        private class TenantOneFilter : IWeixinMPQueryableFilter
        {
            /// <summary>
            /// Keeps only tenant-1 rows for any aggregate root type.
            /// </summary>
            public IQueryable<T> Filter<T>(IQueryable<T> query) where T : WeixinMPAggregateRoot => query.Where(x => x.TenantId == 1);
        }
    }

    public class TestDbContext : DbContext
    {
        public TestDbContext(DbContextOptions<TestDbContext> options) : base(options)
        {
        }

        public DbSet<WxmpAccount> WxmpAccounts { get; set; }
        public DbSet<WxmpMenuItem> WxmpMenuItems { get; set; }
    }

    /// <summary>
    /// TenantId is settable so that Start can choose the tenant for each test.
    /// </summary>
    public class TestTenant : ICurrentTenant
    {
        public long? TenantId { get; set; }
    }

    public class TestWebConsoleBuilder : ISysatoWebConsoleBuilder
    {
        public TestWebConsoleBuilder(IServiceCollection services)
        {
            Services = services;
        }

        public IServiceCollection Services { get; }
    }
}
