using ClassLibraryEntities;
using System.Data.SqlClient;
using System.Data;

namespace ClassLibraryDAL
{
    public class DalEmployee
    {
        /// <summary>
        /// Sends only the id and first name; any other fields of the employee are not saved.
        /// </summary>
        public static void SaveEmployee(EntEmployee ep)
        {
            // The connection is not in a using block, so if the call throws it stays open until
            // collected.
            SqlConnection con = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveEmployee", con);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@id", ep.Id);
            cmd.Parameters.AddWithValue("@Fname", ep.Fname);
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
    }
}
