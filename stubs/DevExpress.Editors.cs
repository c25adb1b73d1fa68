// Stand-in for DevExpress's editors, panel, page control and data event arguments (no package of DevExpress is served
// here): the members that the page and its markup use, on ASP.NET's own controls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxGridView;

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

    public class ListEditItem { public object Value; }

    public class ASPxComboBox : DropDownList, IEditor
    {
        object value;

        // Disabled, as Mono renders no such attribute for Enabled: nothing is posted and the bound value stays.
        public bool ReadOnly
        {
            get => Attributes["disabled"] != null;
            set => Attributes["disabled"] = value ? "disabled" : null;
        }

        public new ListEditItem SelectedItem => SelectedIndex < 0 ? null : new ListEditItem { Value = SelectedValue };

        // Set by Bind() before the items are bound, chosen once they are.
        public object Value
        {
            // Reads the selected value back as a string, where DevExpress's combo box gives the
            // item's value in its own type.
            get => SelectedValue;
            set => this.value = value;
        }

        public override void DataBind()
        {
            base.DataBind();
            SelectedIndex = Items.IndexOf(Items.FindByValue(Convert.ToString(value)));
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
    // Only for the page's "using DevExpress.Web.ASPxNavBar".
    public class ASPxNavBar : Panel { }
}

namespace DevExpress.Web.Data
{
    public class ASPxDataEventArgs : EventArgs
    {
        public OrderedDictionary NewValues;
    }

    public class ASPxDataInitNewRowEventArgs : ASPxDataEventArgs { }

    public class ASPxDataInsertingEventArgs : ASPxDataEventArgs { }

    public class ASPxDataInsertedEventArgs : ASPxDataEventArgs { }

    public class ASPxDataUpdatingEventArgs : ASPxDataEventArgs { }

    public class ASPxDataDeletedEventArgs : EventArgs { public DataRowView Values; }

    public class ASPxDataValidationEventArgs : ASPxDataEventArgs
    {
        public Dictionary<GridViewColumn, string> Errors = new();
        public string RowError;
    }
}
