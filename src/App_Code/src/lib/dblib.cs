/*
 * Runs one SQL statement on the connection named "dbo" in the configuration and returns its scalar
 * result, opening and closing a new connection through that provider's factory on every call;
 * cPOS_NM_STORE only carries four strings between callers.
 */
using System.Configuration;
using System.Data.Common;

namespace dblib
{
    public class cPOS_NM_STORE
    {
        public string MsgId;
        public string NO_STORE;
        public string NM_STORE;
        public string KEY_TEXT;
    }

    // 資料庫: web.config 的連線 "dbo"
    public class db
    {
        // 參數為 @p0, @p1, ...; 傳回第一列第一欄或 null
        public static object Execute(string sql, params object[] args)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["dbo"];
            using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                // Argument i binds to "@p" plus its index, e.g. args ("A", 3) give @p0 = "A" and
                // @p1 = 3; a NULL column comes back as DBNull.Value, not null.
                for (int i = 0; i < args.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = args[i];
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteScalar();
            }
        }
    }
}
