// Stand-in for ABP's Settings, Features, Guids and ObjectMapping packages (not served here): the
// services this library injects, with only the members it calls.
using System.Reflection;
using Microsoft.Extensions.Configuration;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Settings
{
    public interface ISettingProvider
    {
        Task<string> GetOrNullAsync(string name);
    }

    /// <summary>
    /// Reads a setting from the configuration section "Settings", as "Settings:App.TableStyle.TableSize".
    /// </summary>
    public class ConfigurationSettingProvider(IConfiguration configuration) : ISettingProvider, ITransientDependency
    {
        public Task<string> GetOrNullAsync(string name) => Task.FromResult(configuration["Settings:" + name]);
    }
}

namespace Volo.Abp.Features
{
    public interface IFeatureChecker
    {
    }

    public class FeatureChecker : IFeatureChecker, ITransientDependency
    {
    }
}

namespace Volo.Abp.Guids
{
    public interface IGuidGenerator
    {
    }

    public class GuidGenerator : IGuidGenerator, ITransientDependency
    {
    }
}

namespace Volo.Abp.ObjectMapping
{
    public interface IObjectMapper
    {
        TDestination Map<TSource, TDestination>(TSource source);
    }

    /// <summary>
    /// Copies the readable properties of the source onto the like-named writable properties of a new destination.
    /// </summary>
    public class PropertyCopyObjectMapper : IObjectMapper, ITransientDependency
    {
        public TDestination Map<TSource, TDestination>(TSource source)
        {
            var destination = Activator.CreateInstance<TDestination>();
            foreach (var target in typeof(TDestination).GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanWrite))
            {
                var from = typeof(TSource).GetProperty(target.Name, BindingFlags.Public | BindingFlags.Instance);
                if (from is not null && from.CanRead && target.PropertyType.IsAssignableFrom(from.PropertyType))
                {
                    target.SetValue(destination, from.GetValue(source));
                }
            }
            return destination;
        }
    }
}
