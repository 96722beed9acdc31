/*
 * Saves one writer's profile, with English and Urdu names, image URL, phone and email, by passing
 * each entity field to SP_SavewriterInfo on a new connection from DalHelper.
 */
using ClassLibraryEntities;
using System.Data;
using System.Data.SqlClient;

namespace ClassLibraryDAL
{
    public class DalWriter
    {
        public static void SavewriterInfo(EntWriter ew)
        {
            SqlConnection con = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SavewriterInfo", con);
            cmd.CommandType = CommandType.StoredProcedure;
            // Each field maps to a parameter of the same name, so adding a field means adding a
            // line here and a matching parameter in the procedure.
            cmd.Parameters.AddWithValue("@englishname", ew.englishname);
            cmd.Parameters.AddWithValue("@urduname", ew.urduname);
            cmd.Parameters.AddWithValue("@imageurl", ew.imageurl);
            cmd.Parameters.AddWithValue("@phone", ew.phone);
            cmd.Parameters.AddWithValue("@email", ew.email);
            con.Open();
            using (con)
            {
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }
    }
}
