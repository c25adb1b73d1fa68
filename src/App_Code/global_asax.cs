// The application class that the page's ApplicationInstance names; the site has no Global.asax of its own.
namespace ASP
{
    /// <summary>
    /// Empty: the application handles none of HttpApplication's events.
    /// </summary>
    public class global_asax : System.Web.HttpApplication
    {
    }
}
