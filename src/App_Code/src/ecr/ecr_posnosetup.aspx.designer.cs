public partial class ECR_PosNoSetup
{
    protected global::DevExpress.Web.ASPxEditors.ASPxHyperLink ASPxHyperLink1;

    protected global::DevExpress.Web.ASPxGridView.ASPxGridView ASPxGridView1;

    protected global::DevExpress.Web.ASPxPanel.ASPxPanel ASPxPanel1;

    protected global::System.Web.UI.WebControls.EntityDataSource edsPOS_ecrdat;

    protected global::System.Web.UI.WebControls.EntityDataSource edsSYS_passwdoper;

    protected global::System.Web.UI.WebControls.EntityDataSource edsSYS_vndrdat;

    protected global::System.Web.UI.WebControls.EntityDataSource edsPOS_foodfoundation;

    protected global::System.Web.UI.WebControls.EntityDataSource edsSYS_YNflag;

    protected global::System.Web.UI.WebControls.EntityDataSource edsPOS_storedat;

    protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;

    protected global::DevExpress.Web.ASPxTabControl.ASPxPageControl ASPxPageControl1;
}
