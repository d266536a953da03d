/*
 * The start: creates or opens the commerce database, registers the site's services, starts the
 * InDesign Server stand-in and serves the add-on's routes on http://127.0.0.1:<port>/ (the port
 * from the first argument, else appSettings Port) until it is stopped.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Web.Http;
using InDesignServer;
using Mediachase.Data.Provider;
using Microsoft.Owin.Hosting;
using Owin;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["Port"];
            CommerceDatabase.Open().Dispose();
            Site.RegisterServices();
            InDesignServerStandIn.Start(ConfigurationManager.AppSettings["InDesignServerUrl"], ConfigurationManager.AppSettings["InDesignServerLog"]);
            using (WebApp.Start("http://127.0.0.1:" + port + "/", app => app.UseWebApi(Site.Configure(new HttpConfiguration()))))
            {
                Console.WriteLine("Serving http://127.0.0.1:{0}/nisapi/{1}/commerce/ with the database {2}", port,
                    PELSALIAJoinCMS.InDesignIntegration.Filter.AddonVersionFilter.Version, CommerceDatabase.FilePath);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
