/*
 * Shared pieces of the site's core: the attribute that marks a typed content property for the
 * printing channel, the add-on's settings read from the host's appSettings, and string helpers.
 */
using System;
using System.Configuration;
using System.Text.RegularExpressions;

namespace PELSALIAJoinCMS.Core.Attributes
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PrintingPropertyAttribute : Attribute
    {
    }
}

namespace PELSALIAJoinCMS.Core.Configuration
{
    public class AppConfig
    {
        public static readonly AppConfig Instance = new AppConfig();

        public AppConfig()
        {
            bool enable;
            long size;
            bool.TryParse(ConfigurationManager.AppSettings["EnablePrintingChannel"], out enable);
            long.TryParse(ConfigurationManager.AppSettings["MediaConfiguredSize"], out size);
            EnablePrintingChannel = enable;
            MediaConfiguredSize = size;
            InDesignServerUrl = ConfigurationManager.AppSettings["InDesignServerUrl"];
            InDesignRecommendationScript = ConfigurationManager.AppSettings["InDesignRecommendationScript"];
        }

        public bool EnablePrintingChannel { get; set; }

        /// <summary>
        /// The pixel budget of a preview image.
        /// </summary>
        public long MediaConfiguredSize { get; set; }

        public string InDesignServerUrl { get; set; }

        public string InDesignRecommendationScript { get; set; }
    }
}

namespace PELSALIAJoinCMS.Core.Extensions
{
    public static class StringExtensions
    {
        public static string RemoveHtmlTags(this string value)
        {
            return Regex.Replace(value, "<[^>]*>", string.Empty);
        }
    }
}
