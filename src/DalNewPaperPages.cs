/*
 * Manages newspaper page images and the news stories placed on them. Pages are saved by title and
 * image URL; stories are saved with a page title and a coordinate string, and that same
 * title-and-coordinate pair is what ReadNewsDetails sends to fetch one story back. The other
 * readers list page images, look up one page by title, or list a page's rows by coordinate, and
 * one method deletes a page by numeric id. Each method opens its own connection from DalHelper and
 * shares nothing else.
 */
using System;
using ClassLibraryEntities;
using System.Data.SqlClient;
using System.Data;

namespace ClassLibraryDAL
{
    public class DalNewPaperPages
    {
        public static void SaveNewsPaperPage(EntNewsPaperPages npp)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveNewsPageInfo", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@pagetitle", npp.pagetitle);
            cmd.Parameters.AddWithValue("@pageimageUrl", npp.pageimageUrl);
            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                cnn.Close();
            }
        }

        /// <summary>
        /// The story carries its page title and a coordinate string, the same two values
        /// ReadNewsDetails later passes as its lookup.
        /// </summary>
        public static void SaveNewsDetail(EntNewsDetail nd)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_SaveNewsDetail", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@pagetitle", nd.pagetitle);
            cmd.Parameters.AddWithValue("@coordinate", nd.coordinate);
            // The entity's Heading field goes to the procedure's @NewsHeading parameter; the other
            // parameter names match their fields.
            cmd.Parameters.AddWithValue("@NewsHeading", nd.Heading);
            cmd.Parameters.AddWithValue("@NewsDetails", nd.NewsDetails);
            cmd.Parameters.AddWithValue("@ImageUrl", nd.ImageUrl);
            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                cnn.Close();
            }
        }
        /// <summary>
        /// Loads the SP_GetAllNewsPaperAdmin result set into a DataTable; Fill opens and closes the
        /// connection on its own, before the explicit Open.
        /// </summary>
        public static DataTable SP_GetNewsPageimagesAdmin()
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_GetAllNewsPaperAdmin", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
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
        public static DataTable GetAllNewsPageimages()
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_GetNewsPageimages", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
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

        /// <summary>
        /// Adding the parameter before setting CommandType is harmless, since both are only read
        /// when ExecuteNonQuery runs.
        /// </summary>
        public static void DeleteNewsPageimages(int id)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("Sp_DeleteNewsPaperPage", cnn);
            cmd.Parameters.AddWithValue("@npid", id);
            cmd.CommandType = CommandType.StoredProcedure;

            cnn.Open();
            using (cnn)
            {
                cmd.ExecuteNonQuery();
                cnn.Close();
            }
        }

        /// <summary>
        /// Passes only the page title; which rows and columns come back is decided entirely by
        /// SP_GetNewsImageCoordinates.
        /// </summary>
        public static DataTable GetAllNewsPageAndCoordinate(String pagetitle)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_GetNewsImageCoordinates", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@pagetitle", pagetitle);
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

        public static DataTable NewsPageimageByPageNo(string pagetitle)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_NewsPageimageByPageNo", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@pagetitle", pagetitle);

            SqlDataAdapter sda = new SqlDataAdapter(cmd);
            DataTable dt = new DataTable();
            sda.Fill(dt);
            cnn.Open();
            using (cnn)
            {
                // The procedure runs only through Fill above; this Open and Close do no database
                // work before dt is returned.
                cnn.Close();
                return dt;
            }
        }

        public static DataTable ReadNewsDetails(string pagetitle, string coordinate)
        {
            SqlConnection cnn = DalHelper.GetConnection();
            SqlCommand cmd = new SqlCommand("SP_ReadNewsDetailsById", cnn);
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@pagetitle", pagetitle);
            cmd.Parameters.AddWithValue("@coordinate", coordinate);
            // Here the connection is opened before Fill, so Fill finds it open and leaves it open;
            // the explicit Close ends it before the using block disposes it.
            cnn.Open();
            using (cnn)
            {
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                DataTable dt = new DataTable();
                sda.Fill(dt);
                cmd.ExecuteNonQuery();
                cnn.Close();
                return dt;

            }
        }
    }
}
