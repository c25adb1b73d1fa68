using System;
using System.Configuration;
using System.Data.Common;

namespace dblib
{
    // 店別名稱
    public class cPOS_NM_STORE
    {
        public string MsgId;
        public string NO_STORE;
        public string NM_STORE;
        public string KEY_TEXT;
    }

    // 資料庫: the connection string "dbo" of web.config, its arguments passed as @p0, @p1, ...
    public class db
    {
        public static object Scalar(string sql, params object[] args)
        {
            return Run(sql, args, delegate(DbCommand command) { return command.ExecuteScalar(); });
        }

        public static int Exec(string sql, params object[] args)
        {
            return (int)Run(sql, args, delegate(DbCommand command) { return command.ExecuteNonQuery(); });
        }

        static object Run(string sql, object[] args, Func<DbCommand, object> work)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["dbo"];
            using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < args.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = args[i];
                    command.Parameters.Add(parameter);
                }
                return work(command);
            }
        }
    }
}
