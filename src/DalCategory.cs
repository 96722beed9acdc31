/*
 * Writes one category by passing the entity's name to the SP_SaveCategories stored procedure over
 * a new connection from DalHelper; nothing is returned.
 */
using ClassLibraryEntities;
using System.Data;
using System.Data.SqlClient;

namespace ClassLibraryDAL
{
    public class DalCategory
    {
        /// <summary>
        /// Saves one category with its name.
        /// </summary>
        public static void SaveCategories(EntCat ec)
        {
            SqlConnection con = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveCategories", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@catname", ec.catname);
            con.Open();
            // The using block disposes the connection even if ExecuteNonQuery throws, so the
            // explicit Close only matters on the normal path.
            using (con)
            {
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }
    }
}
