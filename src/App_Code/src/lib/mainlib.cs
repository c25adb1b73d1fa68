using System;
using System.Data.Common;

using dblib;

namespace mainlib
{
    public class mainfunc
    {
        private int COSNT_SUCCEED = 0;
        private int COSNT_FAILURE = 1;

        // null 或 DBNull 為 ""
        public string ISDBNULLT(object value)
        {
            return value == null || value == DBNull.Value ? "" : value.ToString();
        }

        // 使用者對選單的權限數, 0 為無權限
        public int CheckUserMenu(string user_id, string menu_id)
        {
            return Convert.ToInt32(db.Scalar("select count(*) from SYS_usermenu where USER_ID = @p0 and MENU_ID = @p1", user_id, menu_id));
        }

        // 使用者所屬店別, "" 為全部店別
        public string GetUserNO_STORE(string user_id)
        {
            return ISDBNULLT(db.Scalar("select NO_STORE from SYS_user where USER_ID = @p0", user_id));
        }

        public cPOS_NM_STORE GetPOS_NM_STORE(cPOS_NM_STORE store)
        {
            store.NM_STORE = ISDBNULLT(db.Scalar("select NM_STORE from POS_storedat where NO_STORE = @p0", store.NO_STORE));
            return store;
        }

        // 密碼模式名稱
        public string GetSYS_PASSWDOPER(string id)
        {
            return ISDBNULLT(db.Scalar("select NAME from SYS_passwdoper where ID = @p0", id));
        }

        // 該店此機號的筆數
        public int CheckEcrNoNew(string ecr_no, string no_store)
        {
            return Convert.ToInt32(db.Scalar("select count(*) from POS_ecrdat where ECR_NO = @p0 and ECR_FLOOR = @p1", ecr_no, no_store));
        }

        // 收銀機 POS 金鑰: "INSERT" 新增, "DELETE" 刪除
        public int SETPOSKEY(string action, string poskey, string no_store, string ecr_no, string user)
        {
            try
            {
                if (action == "INSERT")
                    db.Exec("insert into POS_key (NO_STORE, ECR_NO, POSKEY, CREATE_ID, CREATE_DT) values (@p0, @p1, @p2, @p3, now())", no_store, ecr_no, poskey, user);
                else if (action == "DELETE")
                    db.Exec("delete from POS_key where NO_STORE = @p0 and ECR_NO = @p1", no_store, ecr_no);
                else
                    return COSNT_FAILURE;
                return COSNT_SUCCEED;
            }
            catch (DbException)
            {
                return COSNT_FAILURE;
            }
        }

        // 系統狀態記錄
        public void SystemStatusRecord(string menu_id, string message)
        {
            db.Exec("insert into SYS_statusrecord (MENU_ID, MESG, CREATE_DT) values (@p0, @p1, now())", menu_id, message);
        }
    }
}
