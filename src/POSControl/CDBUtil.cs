/*
 * Opens MySQL connections from the POSConnection connection string in the application config.
 * Fills a new DataTable from SQL run on a connection that the caller supplies and must close.
 */
using System;
using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace POSMySQL.POSControl
{
    public class CDBUtil
    {
        public MySqlConnection EstablishConnection()
        {
            MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["POSConnection"].ConnectionString);
            conn.Open();
            return conn;
        }

        public DataTable List(String sql, MySqlConnection conn)
        {
            DataTable rs = new DataTable();
            MySqlDataAdapter adapter = new MySqlDataAdapter(sql, conn);
            adapter.Fill(rs);
            return rs;
        }
    }
}
