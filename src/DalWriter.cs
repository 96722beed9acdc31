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
            cmd.Parameters.AddWithValue("@pageimagedata", ew.englishname);
            cmd.Parameters.AddWithValue("@imagesize", ew.urduname);
            cmd.Parameters.AddWithValue("@imagename", ew.imageurl);
            cmd.Parameters.AddWithValue("@pageimagedata", ew.phone);
            cmd.Parameters.AddWithValue("@imagesize", ew.email);
            con.Open();
            using (con)
            {
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }
    }
}
