/*
 * Saves one employee by passing its Id and Fname as parameters to the SP_SaveEmployee stored
 * procedure on a new connection from DalHelper, which the using block disposes after the call.
 */
using ClassLibraryEntities;
using System.Data.SqlClient;
using System.Data;

namespace ClassLibraryDAL
{
    public class DalEmployee
    {
        public static void SaveEmployee(EntEmployee ep)
        {
            SqlConnection con = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveEmployee", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@id", ep.Id);
            cmd.Parameters.AddWithValue("@Fname", ep.Fname);
            con.Open();
            using (con)
            {
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }
    }
}
