/*
 * Wraps lookups and writes on the user, menu, store, register and key tables, each as one
 * db.Execute call with positional parameters. Text lookups go through ISDBNULLT, so a missing row
 * and a NULL column both give an empty string.
 */
using System;
using System.Data.Common;

using dblib;

namespace mainlib
{
    public class mainfunc
    {
        public string ISDBNULLT(object value)
        {
            // Execute gives null when no row matches and DBNull.Value when the column is NULL;
            // both map to "", and anything else maps to its ToString().
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        public int CheckUserMenu(string user_id, string menu_id)
        {
            return Convert.ToInt32(db.Execute("select count(*) from SYS_usermenu where USER_ID = @p0 and MENU_ID = @p1", user_id, menu_id));
        }

        public string GetUserNO_STORE(string user_id)
        {
            return ISDBNULLT(db.Execute("select NO_STORE from SYS_user where USER_ID = @p0", user_id));
        }

        public cPOS_NM_STORE GetPOS_NM_STORE(cPOS_NM_STORE store)
        {
            // Fills NM_STORE on the instance passed in and returns that same instance; an unknown
            // store number leaves NM_STORE as "".
            store.NM_STORE = ISDBNULLT(db.Execute("select NM_STORE from POS_storedat where NO_STORE = @p0", store.NO_STORE));
            return store;
        }

        public string GetSYS_PASSWDOPER(string id)
        {
            return ISDBNULLT(db.Execute("select NAME from SYS_passwdoper where ID = @p0", id));
        }

        public int CheckEcrNoNew(string ecr_no, string no_store)
        {
            return Convert.ToInt32(db.Execute("select count(*) from POS_ecrdat where ECR_NO = @p0 and ECR_FLOOR = @p1", ecr_no, no_store));
        }

        // 0: 成功, 1: 失敗
        public int SETPOSKEY(string action, string poskey, string no_store, string ecr_no, string user)
        {
            try
            {
                // An action other than INSERT or DELETE returns 1 without touching the database;
                // only a DbException is turned into 1, and any other exception propagates.
                if (action == "INSERT")
                    db.Execute("insert into POS_key values (@p0, @p1, @p2, @p3, now())", no_store, ecr_no, poskey, user);
                else if (action == "DELETE")
                    db.Execute("delete from POS_key where NO_STORE = @p0 and ECR_NO = @p1", no_store, ecr_no);
                else
                    return 1;
                return 0;
            }
            catch (DbException)
            {
                return 1;
            }
        }

        public void SystemStatusRecord(string menu_id, string message)
        {
            db.Execute("insert into SYS_statusrecord values (@p0, @p1, now())", menu_id, message);
        }
    }
}
