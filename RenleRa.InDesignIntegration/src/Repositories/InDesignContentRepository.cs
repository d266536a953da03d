/*
 * Content facts of the current site that the add-on hands to the print workflow.
 */
using EPiServer.ServiceLocation;
using EPiServer.Web;

namespace PELSALIAJoinCMS.InDesignIntegration.Repositories
{
    public interface IInDesignContentRepository
    {
        string GetCurrentSiteId();
    }

    [ServiceConfiguration(typeof(IInDesignContentRepository))]
    public class InDesignContentRepository : IInDesignContentRepository
    {
        public string GetCurrentSiteId()
        {
            return SiteDefinition.Current.Id.ToString();
        }
    }
}
