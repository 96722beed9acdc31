/*
 * Stores latest-news items and reads them back through three stored procedures. SaveLatesNews
 * writes the title, details, image URL and thumbnail; the two readers return DataTables, one with
 * the procedure's top-four list and one with a single item looked up by id. Every method takes its
 * own connection from DalHelper.
 */
using System;
using ClassLibraryEntities;
using System.Data.SqlClient;
using System.Data;

namespace ClassLibraryDAL
{
   public class DalLatestNews
    {
        public static void SaveLatesNews(EntLatestNews ln)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveLatesNews", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@newstitle", ln.newstitle);
            cmd.Parameters.AddWithValue("@newsdetails", ln.newsdetails);
            cmd.Parameters.AddWithValue("@imgurl", ln.imgurl);
            cmd.Parameters.AddWithValue("@thumnail", ln.thumnail);
            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                cnn.Close();
            }
        }

        public static DataTable GetTopFourLatesNews()
        {

            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_GetTopFourLatesNews", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            // Fill opens the still-closed connection itself and closes it again, so dt is complete
            // before the explicit Open below.
            sda.Fill(dt);
            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                return dt;

            }
        }

        public static DataTable GetLatesNewsDetailById(String nid)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_GetLatesNewsDetailById", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            // The id arrives as a string, so AddWithValue sends it as character data and any
            // conversion is left to the procedure.
            cmd.Parameters.AddWithValue("@nid", nid);
            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                return dt;

            }
        }
    }
}
