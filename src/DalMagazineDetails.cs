/*
 * Creates magazine records through two stored procedures: MagazineCreate runs SP_Magazine_Create
 * with no parameters, and MagazinePagesCreate adds one page tied to a magazine id, with its URL,
 * title and writer id. Each call uses its own connection from DalHelper.
 */
using ClassLibraryEntities;
using System.Data;
using System.Data.SqlClient;

namespace ClassLibraryDAL
{
   public class DalMagazineDetails
    {
       public static void MagazineCreate()
       {
           SqlConnection con = DalHelper.GetConnection();
           SqlCommand cmd = new SqlCommand("SP_Magazine_Create", con);
           cmd.CommandType = CommandType.StoredProcedure;
           con.Open();
           using (con)
           {
               cmd.ExecuteNonQuery();
               con.Close();
           }
       }

       public static void MagazinePagesCreate(EntMagazine em)
       {
           SqlConnection con = DalHelper.GetConnection();
           SqlCommand cmd = new SqlCommand("SP_MagazinePages_Create", con);
           cmd.CommandType = CommandType.StoredProcedure;
           // Nothing in this class returns a new magazine id, so the caller must already hold
           // em.magazineid when adding pages.
           cmd.Parameters.AddWithValue("@magazineid", em.magazineid);
           cmd.Parameters.AddWithValue("@pageurl", em.pageurl);
           cmd.Parameters.AddWithValue("@title", em.title);
           cmd.Parameters.AddWithValue("@writerid", em.writerid);
           con.Open();
           using (con)
           {
               cmd.ExecuteNonQuery();
               con.Close();
           }
       }

    }
}
