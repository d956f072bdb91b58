// Stand-in for the maker's Sysato.Tenant and Sysato.SelectOptions packages, which no registry serves:
// only the members this module calls.
using System.Collections.Generic;

namespace Sysato.Tenant
{
    public interface ICurrentTenant
    {
        long? TenantId { get; }
    }
}

namespace Sysato.SelectOptions
{
    public interface IDataOptionProvider
    {
        List<DataOptionDto> GetData(string args);
    }

    public record DataOptionDto(object Value, string Text);
}
