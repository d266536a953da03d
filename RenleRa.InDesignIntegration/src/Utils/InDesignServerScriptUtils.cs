/*
 * Asks InDesign Server to run the recommendation script: one RunScript SOAP request to the server
 * URL of the add-on's settings, naming the script from the settings, with
 * the product IDs, the count and the order ID as script arguments.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using PELSALIAJoinCMS.Core.Configuration;

namespace PELSALIAJoinCMS.InDesignIntegration.Utils
{
    public static class InDesignServerScriptUtils
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Idsp = "http://ns.adobe.com/InDesign/soap/";

        /// <summary>
        /// Returns the server's answer; a failed request throws a WebException.
        /// </summary>
        public static string GenerateRecommendationDocument(List<string> productIds, int count, string orderId)
        {
            var arguments = new Dictionary<string, string>
            {
                { "productIds", string.Join(",", productIds) },
                { "count", count.ToString() },
                { "orderId", orderId }
            };
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "SOAP-ENV", Soap), new XAttribute(XNamespace.Xmlns + "IDSP", Idsp),
                new XElement(Soap + "Body", new XElement(Idsp + "RunScript", new XElement("runScriptParameters",
                    new XElement("scriptLanguage", "javascript"),
                    new XElement("scriptFile", AppConfig.Instance.InDesignRecommendationScript),
                    arguments.Select(x => new XElement("scriptArgs", new XElement("name", x.Key), new XElement("value", x.Value)))))));

            using (var client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "RunScript";
                return client.UploadString(AppConfig.Instance.InDesignServerUrl, envelope.ToString());
            }
        }
    }
}
