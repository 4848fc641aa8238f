/*
 * Registers HandleErrorAttribute globally so unhandled exceptions in MVC actions render the error
 * view.
 */
using System.Web;
using System.Web.Mvc;

namespace Digital_Library
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
