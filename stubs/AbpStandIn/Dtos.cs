// Stand-in for ABP's Volo.Abp.Ddd.Application.Contracts package (not served here): the DTO and
// service contracts this library names.
namespace Volo.Abp.Application.Dtos
{
    public interface IEntityDto<TKey>
    {
        TKey Id { get; set; }
    }

    public interface IPagedAndSortedResultRequest
    {
        int MaxResultCount { get; set; }

        int SkipCount { get; set; }

        string Sorting { get; set; }
    }

    public class PagedResultDto<T>
    {
        public PagedResultDto()
        {
        }

        public PagedResultDto(long totalCount, IReadOnlyList<T> items)
        {
            TotalCount = totalCount;
            Items = items;
        }

        public long TotalCount { get; set; }

        public IReadOnlyList<T> Items { get; set; } = Array.Empty<T>();
    }
}

namespace Volo.Abp.Application.Services
{
    public interface IApplicationService : IRemoteService
    {
    }
}
