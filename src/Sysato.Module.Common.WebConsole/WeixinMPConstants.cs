/*
 * Holds the module name constant, which matches the path prefix used by the menu and permission
 * keys.
 */
namespace Sysato.Module.Common.WebConsole
{
    public class WeixinMPConstants
    {
        public const string ModuleName = "weixinmp";
    }
}
