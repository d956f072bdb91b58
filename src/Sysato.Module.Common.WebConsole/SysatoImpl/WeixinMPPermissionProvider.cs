/*
 * Declares three permission groups keyed by path, one each for accounts, subscription events and
 * menu items.
 */
using Sysato.AspNetCore.WebConsole.Authorization;

namespace Sysato.Module.Common.WebConsole.SysatoImpl
{
    /// <summary>
    /// 访问权限
    /// </summary>
    public class WeixinMPPermissionProvider : IPermissionProvider
    {
        public ActionPermissionGroup[] GetPermissionGroups()
        {
            // Each group grants "manage"; the menu item group also has "refreshmenu", labelled as
            // syncing to the official account.
            return new[]
            {
                 new ActionPermissionGroup("weixinmp/wxmpaccount","公众号账号",new ActionPermission("manage","管理")),
                 new ActionPermissionGroup("weixinmp/wxmpsubscriptionevent","公众号事件",new ActionPermission("manage","管理")),
                 new ActionPermissionGroup("weixinmp/wxmpmenuitem","公众号菜单",new ActionPermission("manage","管理"),new ActionPermission("refreshmenu","同步到公众号")),
            };
        }
    }
}
