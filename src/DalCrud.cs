/*
 * Runs any named stored procedure. The two GetData overloads return its result set as a DataTable,
 * with or without parameters, and DeleteData runs it only for its side effects. Each call takes
 * its own connection from DalHelper and disposes it at the end of a using block, so calls share no
 * state.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace ClassLibraryDAL
{
    public class DalCrud
    {
        public static DataTable GetData(string procedureName)
        {
            using(SqlConnection con = DalHelper.GetConnection())
            {
                SqlCommand cmd = new SqlCommand(procedureName, con);
                cmd.CommandType = CommandType.StoredProcedure;
                con.Open();
                DataTable dt = new DataTable();
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                // Fill runs the procedure and loads the rows of its first result set into dt; an
                // empty result still gives a table with its columns but no rows.
                adp.Fill(dt);
                cmd.ExecuteNonQuery();
                con.Close();
                return dt;
            }
        }

        public static DataTable GetData(string procedureName,SqlParameter[] param)
        {
            using (SqlConnection con = DalHelper.GetConnection())
            {
                SqlCommand cmd = new SqlCommand(procedureName, con);
                cmd.CommandType = CommandType.StoredProcedure;
                // The caller's SqlParameter objects become attached to this command, and a
                // SqlParameter can sit in only one collection at a time, so the same array can't
                // be passed to another call.
                cmd.Parameters.AddRange(param);
                con.Open();
                DataTable dt = new DataTable();
                SqlDataAdapter adp = new SqlDataAdapter(cmd);
                adp.Fill(dt);
                cmd.ExecuteNonQuery();
                con.Close();
                return dt;
            }
        }

        /// <summary>
        /// Runs whichever procedure is named, not only deletions; the affected-row count from
        /// ExecuteNonQuery is discarded.
        /// </summary>
        public static void DeleteData(string procedureName,SqlParameter[] param)
        {
            using (SqlConnection con = DalHelper.GetConnection())
            {
                SqlCommand cmd = new SqlCommand(procedureName, con);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddRange(param);
                con.Open();
                cmd.ExecuteNonQuery();
                con.Close();
            }
        }

    }
}
