/*
 * Builds a new, unopened SqlConnection from the connection string of that name in web
 * configuration; each caller opens and disposes its own.
 */
using System.Data.SqlClient;
using System.Web.Configuration;

namespace ClassLibraryDAL
{
    public class DalHelper
    {
        public static SqlConnection GetConnection()
        {
            return new SqlConnection(WebConfigurationManager.ConnectionStrings["khaleejnews"].ConnectionString);
        }
    }
}
