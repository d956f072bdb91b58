/*
 * Adds one top-level WeChat official account entry at /weixinmp to the console's dynamic menu,
 * with three children: accounts, subscription events and menu items.
 */
using System.Collections.Generic;
using Sysato.AspNetCore.WebConsole.DynamicMenu;

namespace Sysato.Module.Common.WebConsole.SysatoImpl
{
    public class WeixinMPDynamicMenuBuilder : IDynamicMenuBuilder
    {
        public void BuildDynamicMenu(BuildDynamicMenuDataContext context)
        {
            // Each child passes its path again as the fifth argument, where the top-level entry
            // passes null; the labels are Chinese display text.
            context.AddDynamicMenu(new DynamicMenuData("WeixinMP", "/weixinmp", "微信公众号",
                "icon-menu_weixinmp", null, null, new List<DynamicMenuData>(new[]
                {
                    new DynamicMenuData("WeixinMPAccount","/weixinmp/account","公众号账号","icon-menu_weixinmp_autoreply",
                    "/weixinmp/account"),
                    new DynamicMenuData("WeixinMPSubscriptionEvent","/weixinmp/subscriptionevent","公众号事件管理","icon-menu_weixinmp_subscriptionevent",
                        "/weixinmp/subscriptionevent"),
                    new DynamicMenuData("WeixinMPMenuItem","/weixinmp/menuitem","公众号菜单","icon-menu_weixinmp_menuitem",
                        "/weixinmp/menuitem")
                })));
        }
    }
}
