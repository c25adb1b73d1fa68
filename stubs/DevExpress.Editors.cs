// Stand-in for DevExpress's ASPx editors, panel and page control (no package of DevExpress is served here):
// the members that the page and its markup use, on ASP.NET's own controls.
using System.Drawing;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxEditors
{
    // What the grid hands to CellEditorInitialize.
    public interface IEditor
    {
        bool ReadOnly { get; set; }
        Color BackColor { get; set; }
    }

    public class ASPxLabel : Label { }

    public class ASPxHyperLink : HyperLink { }

    public class ASPxTextBox : TextBox, IEditor { }

    public class ListEditItem
    {
        public object Value;
    }

    public class ASPxComboBox : DropDownList, IEditor
    {
        object value;

        // Read-only renders it disabled: the browser then posts nothing and the bound value stays.
        public bool ReadOnly
        {
            get { return Attributes["disabled"] != null; }
            set { Attributes["disabled"] = value ? "disabled" : null; }
        }

        public string TextField
        {
            get { return DataTextField; }
            set { DataTextField = value; }
        }

        public string ValueField
        {
            get { return DataValueField; }
            set { DataValueField = value; }
        }

        // Set by Bind() before the items are bound, so it is selected once they are.
        public object Value
        {
            get { return SelectedValue; }
            set { this.value = value; }
        }

        public new ListEditItem SelectedItem
        {
            get { return SelectedIndex < 0 ? null : new ListEditItem { Value = SelectedValue }; }
        }

        public override void DataBind()
        {
            base.DataBind();
            ListItem item = Items.FindByValue(System.Convert.ToString(value));
            if (item != null)
                SelectedIndex = Items.IndexOf(item);
        }
    }
}

namespace DevExpress.Web.ASPxPanel
{
    public class ASPxPanel : Panel { }
}

namespace DevExpress.Web.ASPxTabControl
{
    // Its content is shown as one page.
    public class ASPxPageControl : Panel { }
}

namespace DevExpress.Web.ASPxNavBar
{
    // Only so that the page's "using DevExpress.Web.ASPxNavBar" compiles.
    public class ASPxNavBar : Panel { }
}
