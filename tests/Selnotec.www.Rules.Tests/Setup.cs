using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Configuration;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Selnotec.www.Rules.Tests.Setup", "Selnotec.www.Rules.Tests")]
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Selnotec.www.Rules.Tests
{
    /// <summary>
    /// Runs once before any test: makes HttpRuntime usable outside a web server and keeps
    /// App.config as the configuration after HttpRuntime's first use.
    /// </summary>
    public class Setup : XunitTestFramework
    {
        public Setup(IMessageSink messageSink) : base(messageSink)
        {
            AppDomain domain = AppDomain.CurrentDomain;
            domain.SetData(".appPath", SiteRoot + Path.DirectorySeparatorChar);
            domain.SetData(".appVPath", "/");
            domain.SetData(".hostingVirtualPath", "/");
            domain.SetData(".hostingInstallDir", Path.GetDirectoryName(typeof(object).Assembly.Location));
            // The first use of System.Web's configuration replaces ConfigurationManager's source
            // with web.config; keep the client one (App.config).
            FieldInfo field = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic);
            object clientConfig = field.GetValue(null);
            WebConfigurationManager.GetSection("system.web/httpCookies");
            field.SetValue(null, clientConfig);
            // Mono's settings provider looks for the entry assembly's .config, and a test's
            // AppDomain has no entry assembly: hand the library's settings the App.config values.
            var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/Selnotec.www.Rules.Properties.Settings");
            var settings = (SettingsBase)Type.GetType("Selnotec.www.Rules.Properties.Settings, Selnotec.www.Rules")
                .GetProperty("Default", BindingFlags.Static | BindingFlags.Public).GetValue(null);
            foreach (SettingElement setting in section.Settings)
                settings[setting.Name] = setting.Value.ValueXml.InnerText;
        }

        /// <summary>The web site's root folder (www/ in the repository).</summary>
        public static readonly string SiteRoot = Path.GetFullPath(Path.Combine(
            Path.GetDirectoryName(new Uri(typeof(Setup).Assembly.CodeBase).LocalPath), "..", "..", "..", "..", "..", "www"));
    }

    /// <summary>Helpers that make a request as ASP.NET would give it.</summary>
    public static class Web
    {
        /// <summary>Sets HttpContext.Current to a new request for url, with the given request cookies.</summary>
        public static HttpContext Request(string url, params HttpCookie[] cookies)
        {
            // A worker request for the site root, so that Server.MapPath maps into www/.
            Uri uri = new Uri(url);
            HttpContext context = new HttpContext(new UrlWorkerRequest(uri));
            context.Request.ContentEncoding = System.Text.Encoding.UTF8;
            foreach (HttpCookie cookie in cookies)
                context.Request.Cookies.Add(cookie);
            HttpContext.Current = context;
            return context;
        }
    }

    /// <summary>A request for a full URL (host and scheme included) on the site in www/.</summary>
    internal class UrlWorkerRequest : System.Web.Hosting.SimpleWorkerRequest
    {
        private readonly Uri uri;

        public UrlWorkerRequest(Uri uri)
            : base("/", Setup.SiteRoot + Path.DirectorySeparatorChar, uri.AbsolutePath.TrimStart('/'), uri.Query.TrimStart('?'), new StringWriter())
        {
            this.uri = uri;
        }

        public override string GetServerName() { return uri.Host; }
        public override int GetLocalPort() { return uri.Port; }
        public override bool IsSecure() { return uri.Scheme == Uri.UriSchemeHttps; }
        public override string GetRawUrl() { return uri.PathAndQuery; }
        public override string GetFilePath() { return uri.AbsolutePath; }
        public override string GetUriPath() { return uri.AbsolutePath; }
        public override string MapPath(string virtualPath) { return Path.Combine(Setup.SiteRoot, virtualPath.TrimStart('/')); }
    }
}
