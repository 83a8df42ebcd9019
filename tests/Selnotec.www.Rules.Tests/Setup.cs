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
            Path.GetDirectoryName(typeof(Setup).Assembly.Location), "..", "..", "..", "..", "..", "www"));
    }

    /// <summary>Helpers that make a request as ASP.NET would give it.</summary>
    public static class Web
    {
        /// <summary>Sets HttpContext.Current to a new request for url, with the given request cookies.</summary>
        public static HttpContext Request(string url, params HttpCookie[] cookies)
        {
            string[] parts = url.Split(new[] { '?' }, 2);
            HttpRequest request = new HttpRequest("", parts[0], parts.Length > 1 ? parts[1] : "");
            request.ContentEncoding = System.Text.Encoding.UTF8;
            foreach (HttpCookie cookie in cookies)
                request.Cookies.Add(cookie);
            HttpContext context = new HttpContext(request, new HttpResponse(new StringWriter()));
            HttpContext.Current = context;
            return context;
        }
    }
}
