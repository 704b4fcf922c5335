// Stand-in for the options of ABP's Localization and VirtualFileSystem packages (not served here).
using Microsoft.Extensions.FileProviders;

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public Type DefaultResourceType { get; set; }
    }
}

namespace Volo.Abp.VirtualFileSystem
{
    public class AbpVirtualFileSystemOptions
    {
        public VirtualFileSetList FileSets { get; } = new();
    }

    public class VirtualFileSetList : List<IFileProvider>
    {
        /// <summary>
        /// Adds the files embedded in the assembly of <typeparamref name="T"/> under the given namespace.
        /// </summary>
        public void AddEmbedded<T>(string baseNamespace)
        {
            Add(new EmbeddedFileProvider(typeof(T).Assembly, baseNamespace));
        }
    }
}
