/*
 * Lists the menu items of one WeChat account as Id and Text options, taking the account id from
 * the args string.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.Module.Common.Domain;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.Common.WebConsole.DataOptions
{
    [TypeAlias("WxmpMenuItemDataOption")]
    public class WxmpMenuItemDataOption:IDataOptionProvider,ITransientDependency
    {
        private readonly IJmCommonSearchDb _commonSearchDb;

        public WxmpMenuItemDataOption(IJmCommonSearchDb commonSearchDb)
        {
            _commonSearchDb = commonSearchDb;
        }
        public List<DataOptionDto> GetData(string args)
        {
            // Args "12" returns the items with WxmpAccountId 12; null or non-numeric args return
            // an empty list without running a query.
            if (long.TryParse(args, out var wxmpAccountId))
            {
                // ToList comes before Where, so the account match runs in memory over every loaded
                // item.
                return _commonSearchDb.GetQuery<WxmpMenuItem>().ToList()
                    .Where(x => x.WxmpAccountId == wxmpAccountId).Select(x => new DataOptionDto(x.Id, x.Text)).ToList();
            }
            else
            {
                return new List<WxmpMenuItem>().Select(x => new DataOptionDto(x.Id, x.Text)).ToList();
            }
        }
    }
}
