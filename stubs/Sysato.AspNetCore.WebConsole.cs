// Stand-in for the maker's Sysato.AspNetCore.WebConsole package (the web console host's contracts),
// which no registry serves: only the members this module calls, keeping what it hands in for the host to read.
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace Sysato.AspNetCore.WebConsole
{
    public interface ISysatoWebConsoleBuilder
    {
        IServiceCollection Services { get; }
    }

    public interface ISysatoModule
    {
    }

    public interface IGraphQLModule
    {
    }
}

namespace Sysato.AspNetCore.WebConsole.Authorization
{
    public interface IPermissionProvider
    {
        ActionPermissionGroup[] GetPermissionGroups();
    }

    public record ActionPermissionGroup(string Name, string DisplayName, params ActionPermission[] Permissions);

    public record ActionPermission(string Name, string DisplayName);
}

namespace Sysato.AspNetCore.WebConsole.DynamicMenu
{
    public interface IDynamicMenuBuilder
    {
        void BuildDynamicMenu(BuildDynamicMenuDataContext context);
    }

    public class BuildDynamicMenuDataContext
    {
        public List<DynamicMenuData> Menus { get; } = new List<DynamicMenuData>();

        public void AddDynamicMenu(DynamicMenuData menu)
        {
            Menus.Add(menu);
        }
    }

    public record DynamicMenuData(string Name, string Path, string Text, string Icon, string Url = null,
        string Tag = null, List<DynamicMenuData> Children = null);
}
