/*
 * Works like the account option provider but only for enabled accounts, yielding Id and Name
 * options for selection lists.
 */
using System.Collections.Generic;
using System.Linq;
using Sysato.Module.Common.Domain;
using Sysato.SelectOptions;
using Moonlit;
using Moonlit.DependencyInjection;

namespace Sysato.Module.Common.WebConsole.DataOptions
{
    [TypeAlias("WxmpAccountEnabledDataOption")]
    public class WxmpAccountEnabledDataOption:IDataOptionProvider,ITransientDependency
    {
        private readonly IJmCommonSearchDb _commonSearchDb;

        public WxmpAccountEnabledDataOption(IJmCommonSearchDb commonSearchDb)
        {
            _commonSearchDb = commonSearchDb;
        }
        public List<DataOptionDto> GetData(string args)
        {
            // The IsEnabled condition comes before ToList, so it is part of the database query;
            // args is ignored, and if no account is enabled the result is an empty list.
            return _commonSearchDb.GetQuery<WxmpAccount>().Where(x=>x.IsEnabled).ToList().Select(x => new DataOptionDto(x.Id,x.Name)).ToList();
        }
    }
}
