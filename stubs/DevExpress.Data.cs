// Stand-in for DevExpress's grid event arguments (no package of DevExpress is served here): the members the page uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.ASPxGridView;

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

    public class ASPxDataDeletedEventArgs : EventArgs { }

    public class ASPxDataValidationEventArgs : ASPxDataEventArgs
    {
        public Dictionary<GridViewColumn, string> Errors = new Dictionary<GridViewColumn, string>();
        public string RowError;
    }
}

namespace DevExpress.Web.ASPxGridView
{
    public enum GridViewRowType { Data }

    public enum GridViewDetailRowButtonState { Hidden, Visible }

    public class ASPxGridViewEditorEventArgs : EventArgs
    {
        public GridViewDataColumn Column;
        public IEditor Editor;
    }

    public class ASPxGridViewTableRowEventArgs : EventArgs
    {
        public GridViewRowType RowType;
        public TableRow Row;
        public int VisibleIndex;
    }

    public class ASPxGridViewTableDataCellEventArgs : EventArgs
    {
        public GridViewDataColumn DataColumn;
        public int VisibleIndex;
        public object CellValue;
    }

    public class ASPxGridViewDetailRowButtonEventArgs : EventArgs
    {
        public int VisibleIndex;
        public GridViewDetailRowButtonState ButtonState;
    }

    public class ASPxGridViewDetailRowEventArgs : EventArgs
    {
        public int VisibleIndex;
    }

    public class FilterValue
    {
        public string DisplayText, Value, Query;
    }

    public class ASPxGridViewHeaderFilterEventArgs : EventArgs
    {
        public GridViewDataColumn Column;
        public List<FilterValue> Values = new List<FilterValue>();

        public void AddShowAll()
        {
            AddValue("(All)", "", "");
        }

        public void AddValue(string displayText, string value, string query)
        {
            Values.Add(new FilterValue { DisplayText = displayText, Value = value, Query = query });
        }
    }
}
