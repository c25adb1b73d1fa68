/*
 * Runs the page where ECR register rows are set up per store, with ASPxGridView1 as the master
 * grid and ASPxGridView2 as a detail grid inside its detail rows. Page_Load checks menu access on
 * the first request. On every request it then limits the store and register data sources to the
 * user's store. It also points the detail data source's ECR_NO parameter at the focused master
 * row. Master-grid events fill defaults, validate, lock key fields and turn stored codes into
 * display text. After an insert or delete they call SETPOSKEY and log the result code through
 * SystemStatusRecord.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DevExpress.Web.Data;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxTabControl;
using DevExpress.Web.ASPxGridView;
using DevExpress.Web.ASPxNavBar;

using mainlib;
using dblib;



public partial class ECR_PosNoSetup : System.Web.UI.Page
{

    private int CONST_SUCCEED = 0;
    private int CONST_FAILURE = 1;

    private string CONST_L1 = "1";
    private string CONST_L2 = "2";
    private string CONST_L3 = "3";

    /// <summary>
    /// Used as the ECR_PW default for new rows in both InitNewRow and RowInserting;
    /// HtmlDataCellPrepared later turns the stored number into text through GetSYS_PASSWDOPER.
    /// </summary>
    private short CONST_ECR_PW = 1;

    #region 事件
    // 屬性
    #region "屬性"
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    #region  public T FindControl<T>(string id)
    // 頁面控制項取得
    public T FindControl<T>(string id)
        where T : System.Web.UI.Control
    {
        // Starts the recursive search at the page itself, so any control of type T anywhere on the
        // page can be found by ID.
        return FindControl<T>(this.Page, id);
    }

    /// <summary>
    /// Depth-first search by type and ID. A child of type T is compared by ID and either ends the
    /// search or is discarded without looking inside it. A child of any other type is searched
    /// recursively. This is how ASPxGridView2 is reached through the template containers inside
    /// ASPxGridView1.
    /// </summary>
    public static T FindControl<T>(System.Web.UI.Control startingControl, string id)
        where T : System.Web.UI.Control
    {
        T found = default(T);
        int controlCount = startingControl.Controls.Count;

        if (controlCount > 0)
        {
            for (int i = 0; i < controlCount; i++)
            {
                System.Web.UI.Control activeControl = startingControl.Controls[i];

                if (activeControl is T)
                {
                    found = startingControl.Controls[i] as T;
                    // The comparison ignores case, so "aspxgridview1" matches "ASPxGridView1".
                    if (string.Compare(id, found.ID, true) == 0)
                    {
                        break;
                    }
                    else
                    {
                        found = default(T);
                    }

                }
                else
                {
                    // The first non-null result from a subtree ends the loop, so the earliest
                    // match in child order wins.
                    found = FindControl<T>(activeControl, id);
                    if (found != null)
                    {
                        break;
                    }
                }
            }
        }

        // Returns null when the control has no children or no matching descendant; callers check
        // for null before use.
        return found;
    }
    #endregion

    //訊息
    public void showAlert(String mesg)
    {
        System.Web.UI.ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "ALERT", "alert('" + mesg + "');", true);
    }

    #endregion

    //--------------------------
    protected void Page_Load(object sender, EventArgs e)
    {
        mainfunc cmainfunc = new mainfunc();

        // Menu permission is checked only on the first request. A result of 0 sends the user back
        // to MainPage, and Session["LoginUserId"] must already be set.
        if (!Page.IsPostBack)
        {
            if (cmainfunc.CheckUserMenu(Session["LoginUserId"].ToString(), Request.QueryString["Sel"]) == 0)
            {
                Response.Redirect("MainPage.aspx?Sel=ECR_PosNoSetup");
                return;
            }
        }

        // Runs on postbacks as well, so the store filter stays in effect for grid callbacks and
        // edits. An empty store number leaves both data sources unfiltered and shows every store.
        string user_no_store = cmainfunc.GetUserNO_STORE(Session["LoginUserId"].ToString());
        if (user_no_store.Length > 0)
        {
            edsPOS_storedat.Where = "it.NO_STORE = @USER_NO_STORE";
            SetWhereParameter(edsPOS_storedat, "USER_NO_STORE", user_no_store);
            // Registers are filtered on ECR_FLOOR with the same store number, because ECR_FLOOR
            // holds the store a register belongs to.
            edsPOS_ecrdat.Where = "it.ECR_FLOOR = @USER_NO_STORE";
            SetWhereParameter(edsPOS_ecrdat, "USER_NO_STORE", user_no_store);
        }

        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid1 != null)
        {
            ASPxGridView grid2 = FindControl<ASPxGridView>(grid1, "ASPxGridView2");
            if (grid2 != null)
            {
                // Binds the detail grid to the ECR_NO of the focused master row on every load, so
                // the detail rows follow the focus set in DetailRowExpandedChanged.
                edsPOS_foodfoundation.WhereParameters["ECR_NO"].DefaultValue = grid1.GetRowValues(grid1.FocusedRowIndex, "ECR_NO").ToString();
                grid2.DataBind();
            }
        }
    }

    /// <summary>
    /// Adds a string parameter the first time and only updates its DefaultValue afterwards, so
    /// repeated loads never add the same parameter twice.
    /// </summary>
    private static void SetWhereParameter(EntityDataSource source, string name, string value)
    {
        Parameter parameter = source.WhereParameters[name];
        if (parameter == null)
        {
            source.WhereParameters.Add(name, TypeCode.String, value);
        }
        else
        {
            parameter.DefaultValue = value;
        }
    }

    protected void ASPxGridView1_CellEditorInitialize(object sender, ASPxGridViewEditorEventArgs e)
    {
        String fieldname = e.Column.FieldName;
        //機號
        ASPxGridView grid = sender as ASPxGridView;
        // On existing rows the store and register number are locked, because uniqueness of that
        // pair is checked only when a new row is added. A sender that is not a grid is treated the
        // same way.
        if (grid == null || !grid.IsNewRowEditing)
        {
            if (fieldname == "ECR_NO" || fieldname == "ECR_FLOOR")
            {
                e.Editor.ReadOnly = true;
                e.Editor.BackColor = System.Drawing.Color.LightGray;
            }
        }
        // These fields are filled by InitNewRow and RowInserting rather than typed in, so they
        // stay read-only in every edit mode.
        if (fieldname == "ECR_VER" || fieldname == "COMCODE" || fieldname == "SERVICEHOST" ||
            fieldname == "LOGIN_DT" || fieldname == "LOGOUT_DT" || fieldname == "CREATE_ID" || fieldname == "CREATE_DT")
        {
            e.Editor.ReadOnly = true;
            e.Editor.BackColor = System.Drawing.Color.LightGray;
        }
    }

    /// <summary>
    /// Collects per-column messages in e.Errors and builds a summary in str for the row error.
    /// Example: editing a row with empty ECR_NO and ECR_FLOOR gives RowError "修改錯誤(機號)(店別)".
    /// </summary>
    protected void ASPxGridView1_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        mainfunc cmainfunc = new mainfunc();


        Boolean isError = false;
        string str = "";

        // The text form from ISDBNULLT is tested for zero length to decide whether the field is
        // empty.
        if (cmainfunc.ISDBNULLT(e.NewValues["ECR_NO"]).Length == 0)
        {
            AddError(e.Errors, ASPxGridView1.Columns["ECR_NO"], "請輸入機號");
            str = str + "(機號)";
            isError = true;
        }

        if (cmainfunc.ISDBNULLT(e.NewValues["ECR_FLOOR"]).Length == 0)
        {
            AddError(e.Errors, ASPxGridView1.Columns["ECR_FLOOR"], "請選擇店別");
            str = str + "(店別)";
            isError = true;
        }


        // A vendor number is required only for these two ECR_OPER values; other operating types
        // may leave VNDRNO empty.
        if (cmainfunc.ISDBNULLT(e.NewValues["ECR_OPER"]) == "專櫃自收銀" ||
            cmainfunc.ISDBNULLT(e.NewValues["ECR_OPER"]) == "美食餐廳")
        {
            if (cmainfunc.ISDBNULLT(e.NewValues["VNDRNO"]).Length == 0)
            {
                AddError(e.Errors, ASPxGridView1.Columns["VNDRNO"], "請選擇廠商編號");
                str = str + "(廠商編號)";
                isError = true;
            }
        }

        if (ASPxGridView1.IsNewRowEditing)
        {
            // Checked only on new rows, since existing rows cannot change ECR_NO or ECR_FLOOR. A
            // count above 0 means the store already has this register number.
            if (cmainfunc.CheckEcrNoNew(cmainfunc.ISDBNULLT(e.NewValues["ECR_NO"]), cmainfunc.ISDBNULLT(e.NewValues["ECR_FLOOR"])) > 0)
            {
                // When ECR_NO already carries "請輸入機號", AddError keeps that first message, but
                // "(機號)" is still appended to the summary.
                AddError(e.Errors, ASPxGridView1.Columns["ECR_NO"], "該店機號已經存在");
                str = str + "(機號)";
                isError = true;
            }
        }

        // A set RowError, together with the column errors, keeps the row in edit mode with the
        // messages shown; the prefix tells insert from update.
        if (isError)
        {

            if (ASPxGridView1.IsNewRowEditing)
            {
                e.RowError = "新增錯誤" + str;
            }
            else
            {
                e.RowError = "修改錯誤" + str;
            }
        }

        return;
    }

    void AddError(Dictionary<GridViewColumn, string> errors, GridViewColumn column, string errorText)
    {
        // The first message recorded for a column wins; later messages for the same column are
        // ignored.
        if (errors.ContainsKey(column)) return;
        errors[column] = errorText;
    } 

    
    //新增一筆記錄前
    protected void ASPxGridView1_RowInserting(object sender, ASPxDataInsertingEventArgs e)
    {
        // These assignments replace whatever the edit form posted for these fields, so the stored
        // row gets a fresh upper-case GUID as MsgId and ECR_OPER "公共台".
        e.NewValues["MsgId"] = Guid.NewGuid().ToString().ToUpper();

        e.NewValues["ECR_OPER"] = "公共台";
        e.NewValues["ECR_VER"] = "";
        e.NewValues["ECR_IP"] = "";
        e.NewValues["ECR_PW"] = CONST_ECR_PW;
        e.NewValues["VNDRNO"] = "";
        e.NewValues["VNDRNAME"] = "";
        e.NewValues["VNDRNO_SUB"] = "";
        e.NewValues["SUBNAME"] = "";
        e.NewValues["COMCODE"] = "";
        e.NewValues["SERVICEHOST"] = "";
        // LOGIN_DT, LOGOUT_DT and CREATE_DT all take the server's current local time at insert.
        e.NewValues["LOGIN_DT"] = DateTime.Now;
        e.NewValues["LOGOUT_DT"] = DateTime.Now;
        // CREATE_ID stores the session's LoginUserName, not LoginUserId.
        e.NewValues["CREATE_ID"] = Session["LoginUserName"].ToString();
        e.NewValues["CREATE_DT"] = DateTime.Now;
    }

    //當行的開始執行
    protected void ASPxGridView1_InitNewRow(object sender, ASPxDataInitNewRowEventArgs e)
    {
        ASPxGridView grid1 = sender as ASPxGridView;
                    
        // Fills the new-row edit form with defaults; RowInserting sets most of these fields again
        // just before the insert.
        e.NewValues["MsgId"] = Guid.NewGuid().ToString().ToUpper();
        e.NewValues["ECR_NO"] = "";
        e.NewValues["ECR_OPER"] = "公共台";
        e.NewValues["ECR_FLOOR"] = "";
        e.NewValues["ECR_MEMO"] = "";
        e.NewValues["ECR_VER"] = "";
        e.NewValues["ECR_IP"] = "";
        e.NewValues["ECR_PW"] = CONST_ECR_PW;
        e.NewValues["VNDRNO"] = "";
        e.NewValues["VNDRNAME"] = "";
        e.NewValues["VNDRNO_SUB"] = "";
        e.NewValues["SUBNAME"] = "";
        e.NewValues["COMCODE"] = "";
        e.NewValues["SERVICEHOST"] = "";
        e.NewValues["LOGIN_DT"] = DateTime.Now;
        e.NewValues["LOGOUT_DT"] = DateTime.Now;
        e.NewValues["CREATE_ID"] = Session["LoginUserName"].ToString();
        e.NewValues["CREATE_DT"] = DateTime.Now;
        
        // The store is chosen through the template combo box "cbNO_STORE", not a bound editor, so
        // its value has to be copied into NewValues by hand.
        GridViewDataColumn column = (GridViewDataColumn)grid1.Columns["ECR_FLOOR"];
        ASPxComboBox cb_store = grid1.FindEditRowCellTemplateControl(column, "cbNO_STORE") as ASPxComboBox;
        // Picks the first store in the combo box and replaces the empty ECR_FLOOR set above. This
        // relies on the list holding at least one store, which under the Page_Load filter is the
        // user's own store.
        cb_store.SelectedIndex = 0;
        e.NewValues["ECR_FLOOR"] = cb_store.SelectedItem.Value.ToString();
        
    }

    //當一行被插入後執行
    protected void ASPxGridView1_RowInserted(object sender, ASPxDataInsertedEventArgs e)
    {
        mainfunc cmainfunc = new mainfunc();
        // Builds the text written to the log only. Example: store A1 and register 03 give
        // "(INSERT,,A1,03," plus the user name and ")".
        String jsondata = "(INSERT,," + e.NewValues["ECR_FLOOR"].ToString() + "," + e.NewValues["ECR_NO"].ToString() + "," + Session["LoginUserName"].ToString() + ")";
        
        // SETPOSKEY gets the action, an empty second argument, the store, the register number and
        // the user name. Its integer result is logged but does not affect the page.
        int nret = cmainfunc.SETPOSKEY("INSERT", "", e.NewValues["ECR_FLOOR"].ToString(), e.NewValues["ECR_NO"].ToString(), Session["LoginUserName"].ToString());
        cmainfunc.SystemStatusRecord(Request.QueryString["Sel"].ToString(), "ASPxGridView1_RowInserted : " + nret.ToString() + " " + jsondata);
        
    }

    //一行被刪除後
    protected void ASPxGridView1_RowDeleted(object sender, ASPxDataDeletedEventArgs e)
    {
        mainfunc cmainfunc = new mainfunc();
        
        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid1 != null)
        {
            // Uses e.Values, the deleted row's old values, because a delete carries no new values.
            // The log text leaves out the store, although SETPOSKEY receives it.
            string jsondata = "(DELETE," + e.Values["ECR_NO"].ToString() + "," + Session["LoginUserName"].ToString() + ")";
            int nret = cmainfunc.SETPOSKEY("DELETE", "", e.Values["ECR_FLOOR"].ToString(), e.Values["ECR_NO"].ToString(), Session["LoginUserName"].ToString());
            cmainfunc.SystemStatusRecord(Request.QueryString["Sel"].ToString(), "ASPxGridView1_RowDeleted : " + nret.ToString() + " " + jsondata);
        }
    }


    #region 顯示時轉換
    /// <summary>
    /// Replaces the raw cell content with display text through template labels, one lookup per
    /// rendered cell of these columns.
    /// </summary>
    protected void ASPxGridView1_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {

        mainfunc cmainfunc = new mainfunc();

        ASPxGridView grid = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid != null)
        {
            
            if (e.DataColumn.FieldName == "ECR_FLOOR")
            {
                ASPxLabel labNO_STORE = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labNO_STORE") as ASPxLabel;

                cPOS_NM_STORE store = new cPOS_NM_STORE();
                store.MsgId = "";
                store.NO_STORE = cmainfunc.ISDBNULLT(e.CellValue.ToString());
                store.NM_STORE = "";
                store.KEY_TEXT = "";
                // Looks up the store name by NO_STORE, and the label shows the NM_STORE returned.
                store = cmainfunc.GetPOS_NM_STORE(store);
                labNO_STORE.Text = store.NM_STORE;
                
                
            }

            if (e.DataColumn.FieldName == "ECR_PW")
            {
                ASPxLabel labECR_PW = grid.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labECR_PW") as ASPxLabel;
                // The cell must hold integer text; it is parsed and turned back into a string
                // before GetSYS_PASSWDOPER maps it to display text.
                Int32 ecr_pw = Convert.ToInt32(e.CellValue.ToString());
                labECR_PW.Text = cmainfunc.GetSYS_PASSWDOPER(ecr_pw.ToString());
            }
        }

    }
    #endregion


    protected void ASPxGridView1_RowUpdating(object sender, ASPxDataUpdatingEventArgs e)
    {
        ASPxGridView grid1 = sender as ASPxGridView;
        GridViewDataColumn column = (GridViewDataColumn)grid1.Columns["ECR_FLOOR"];
        ASPxComboBox cb_store = grid1.FindEditRowCellTemplateControl(column, "cbNO_STORE") as ASPxComboBox;
        // Copies the combo box selection into ECR_FLOOR, since the templated editor is not bound
        // to the field.
        e.NewValues["ECR_FLOOR"] = cb_store.SelectedItem.Value.ToString();
    }


    protected void ASPxGridView1_DetailRowGetButtonVisibility(object sender, ASPxGridViewDetailRowButtonEventArgs e)
    {
        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid1 != null)
        {
            // Every data row, which has a VisibleIndex of 0 or more, gets a visible detail button.
            if (e.VisibleIndex >= 0)
            {
                e.ButtonState = GridViewDetailRowButtonState.Visible;
            }
        }
    }

    protected void ASPxGridView1_DetailRowExpandedChanged(object sender, ASPxGridViewDetailRowEventArgs e)
    {

        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid1 != null)
        {

            // Focusing the expanded row makes this handler and later Page_Load calls read ECR_NO
            // from the same row.
            grid1.FocusedRowIndex = e.VisibleIndex;

            ASPxGridView grid2 = FindControl<ASPxGridView>(grid1, "ASPxGridView2");
            if (grid2 != null)
            {

                edsPOS_foodfoundation.WhereParameters["ECR_NO"].DefaultValue = grid1.GetRowValues(grid1.FocusedRowIndex, "ECR_NO").ToString();
                
                grid2.DataBind();

            }
        }
    }


    #region 顯示時轉換
    protected void ASPxGridView2_HtmlDataCellPrepared(object sender, ASPxGridViewTableDataCellEventArgs e)
    {

        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");

        if (grid1 != null)
        {
            ASPxGridView grid2 = FindControl<ASPxGridView>(grid1, "ASPxGridView2");
            if (grid2 != null)
            {

                if (e.DataColumn.FieldName == "YN_TABLENUM")
                {
                    ASPxLabel labYN_TABLENUM = grid2.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labYN_TABLENUM") as ASPxLabel;

                    // Only the exact string "Y" shows 是; any other value shows 否. The same rule
                    // applies to the two flags below.
                    if (e.CellValue.Equals("Y"))
                    {
                        labYN_TABLENUM.Text = "是";
                    }
                    else
                    {
                        labYN_TABLENUM.Text = "否";
                    }
                }

                if (e.DataColumn.FieldName == "YN_BUYTYPE")
                {
                    ASPxLabel labYN_BUYTYPE = grid2.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labYN_BUYTYPE") as ASPxLabel;

                    if (e.CellValue.Equals("Y"))
                    {
                        labYN_BUYTYPE.Text = "是";
                    }
                    else
                    {
                        labYN_BUYTYPE.Text = "否";
                    }
                }

                if (e.DataColumn.FieldName == "YN_PRN")
                {
                    ASPxLabel labYN_PRN = grid2.FindRowCellTemplateControl(e.VisibleIndex, e.DataColumn, "labYN_PRN") as ASPxLabel;

                    if (e.CellValue.Equals("Y"))
                    {
                        labYN_PRN.Text = "是";
                    }
                    else
                    {
                        labYN_PRN.Text = "否";
                    }
                }
            }
        }
    }
    #endregion

    #region ASPxGridView2_RowValidating
    /// <summary>
    /// PRNPAGES is required and must parse as an Int32. Errors are recorded only when ASPxGridView2
    /// can be found inside ASPxGridView1.
    /// </summary>
    protected void ASPxGridView2_RowValidating(object sender, ASPxDataValidationEventArgs e)
    {
        mainfunc cmainfunc = new mainfunc();

        Boolean isError = false;
        string str = "";

        ASPxGridView grid2 = null;
        ASPxGridView grid1 = this.FindControl<ASPxGridView>("ASPxGridView1");
        if (grid1 != null)
        {
            grid2 = FindControl<ASPxGridView>(grid1, "ASPxGridView2");
        }


        if (cmainfunc.ISDBNULLT(e.NewValues["PRNPAGES"]).Length == 0)
        {
            if (grid2 != null)
            {
                AddError(e.Errors, grid2.Columns["PRNPAGES"], "請輸入列印份數");
                str = str + "(列印份數)";
                isError = true;
            }
        }
        else
        {
            try
            {
                // The parsed value is discarded; only whether parsing succeeds matters. For
                // example "2" passes, "abc" raises FormatException and "99999999999" raises
                // OverflowException.
                Convert.ToInt32(e.NewValues["PRNPAGES"].ToString());
            }
            catch (Exception ex)
            {
                if (grid2 != null)
                {
                    AddError(e.Errors, grid2.Columns["PRNPAGES"], "請輸入列印份數");
                    // Here the summary gets the exception text instead of the field label.
                    str = str + "(" + ex.ToString() + ")";
                    isError = true;
                }
            }
        }
        

        if (isError)
        {
            if (grid2.IsNewRowEditing)
            {
                e.RowError = "新增錯誤" + str;
            }
            else
            {
                e.RowError = "修改錯誤" + str;
            }
        }

        return;
    }

    #endregion

    protected void ASPxGridView1_HtmlRowCreated(object sender, ASPxGridViewTableRowEventArgs e)
    {
        // Header, group and other row types get no hover script; only data rows are highlighted.
        if (e.RowType != GridViewRowType.Data) return;
        // The global script variable defcolor keeps the row's previous background, so onmouseout
        // can restore it.
        e.Row.Attributes.Add("onmouseover", "defcolor=this.style.backgroundColor;this.style.backgroundColor='#FFBB33';");
        e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=defcolor;");
    }

    
    //自定義HeaderFilter
    protected void ASPxGridView1_HeaderFilterFillItems(object sender, ASPxGridViewHeaderFilterEventArgs e)
    {

        // Replaces the default ECR_FLOOR filter values with one entry per store from POS_storedat,
        // shown as "number-name". For example, store A1 named X gives "A1-X" with filter
        // [ECR_FLOOR] = 'A1'.
        if (e.Column.FieldName == "ECR_FLOOR")
        {
            e.Values.Clear();
            // Add the built-in (All) item.
            e.AddShowAll();
            // Add custom items.

            SqlDataSource1.SelectCommand = "select NO_STORE,NM_STORE from dbo.POS_storedat order by NO_STORE";
            // The query has no parameters, so any left from earlier use of SqlDataSource1 are
            // removed.
            SqlDataSource1.SelectParameters.Clear();
            DataView dataView = (DataView)SqlDataSource1.Select(DataSourceSelectArguments.Empty);

            // With no stores the list holds only the (All) item.
            if (dataView.Count > 0)
            {
                DataTable dataTable = dataView.ToTable();
                string no_store = string.Empty;
                string nm_store = string.Empty;
                // Each row's NO_STORE and NM_STORE are picked out by column name before the filter
                // item is added.
                foreach (DataRow row in dataTable.Rows)
                {
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        if (column.ColumnName == "NO_STORE")
                        {
                            no_store = row[column].ToString();
                        }
                        else if (column.ColumnName == "NM_STORE")
                        {
                            nm_store = row[column].ToString();
                        }
                    }
                    e.AddValue(String.Format("{0}-{1}",no_store,nm_store), "", String.Format("[ECR_FLOOR] = '{0}'", no_store));
                }
            }
        }

    }


  
}
