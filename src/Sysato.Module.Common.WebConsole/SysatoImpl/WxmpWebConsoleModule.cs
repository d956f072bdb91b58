/*
 * Empty marker type that declares the module as both ISysatoModule and IGraphQLModule.
 */
using Sysato.AspNetCore.WebConsole;

namespace Sysato.Module.Common.WebConsole.SysatoImpl
{
    public class WxmpWebConsoleModule:ISysatoModule,IGraphQLModule
    {
    }
}
