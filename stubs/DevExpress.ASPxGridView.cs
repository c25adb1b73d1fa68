// Stand-in for DevExpress's ASPxGridView (no package of DevExpress is served here): binds its data source,
// renders its rows with their templates and raises the events that the page handles, in a plain HTML table.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Web.ASPxGridView
{
    public class GridViewColumn
    {
        public string Caption { get; set; }
    }

    public class GridViewCommandColumn : GridViewColumn { }

    public class GridViewDataColumn : GridViewColumn
    {
        public string FieldName { get; set; }

        [TemplateContainer(typeof(GridViewRowContainer))]
        public ITemplate DataItemTemplate { get; set; }

        [TemplateContainer(typeof(GridViewRowContainer), BindingDirection.TwoWay)]
        public IBindableTemplate EditItemTemplate { get; set; }
    }

    public class GridViewColumnCollection : List<GridViewColumn>
    {
        public GridViewColumn this[string fieldName]
        {
            get { return Find(c => c is GridViewDataColumn && ((GridViewDataColumn)c).FieldName == fieldName); }
        }
    }

    // The container of a row's templates, one control per data column in Cells.
    public class GridViewRowContainer : Control, IDataItemContainer, INamingContainer
    {
        public readonly Dictionary<GridViewColumn, Control> Cells = new Dictionary<GridViewColumn, Control>();
        public object DataItem { get; set; }
        public int DataItemIndex { get; set; }
        public int DisplayIndex { get { return DataItemIndex; } }
    }

    [ParseChildren(true)]
    public class ASPxGridView : Control, INamingContainer
    {
        readonly GridViewColumnCollection columns = new GridViewColumnCollection();
        List<GridViewRowContainer> items = new List<GridViewRowContainer>();
        GridViewRowContainer edit;
        DataView rows;
        bool built;

        public string DataSourceID { get; set; }
        public string KeyFieldName { get; set; }
        public GridViewColumnCollection Columns { get { return columns; } }

        public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
        public event EventHandler<Data.ASPxDataValidationEventArgs> RowValidating;
        public event EventHandler<Data.ASPxDataInitNewRowEventArgs> InitNewRow;
        public event EventHandler<Data.ASPxDataInsertingEventArgs> RowInserting;
        public event EventHandler<Data.ASPxDataInsertedEventArgs> RowInserted;
        public event EventHandler<Data.ASPxDataUpdatingEventArgs> RowUpdating;
        public event EventHandler<Data.ASPxDataDeletedEventArgs> RowDeleted;
        public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
        public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;
        public event EventHandler<ASPxGridViewDetailRowButtonEventArgs> DetailRowGetButtonVisibility;
        public event EventHandler<ASPxGridViewDetailRowEventArgs> DetailRowExpandedChanged;
        public event EventHandler<ASPxGridViewHeaderFilterEventArgs> HeaderFilterFillItems;

        int State(string key)
        {
            object value = ViewState[key];
            return value == null ? -1 : (int)value;
        }

        public int FocusedRowIndex
        {
            get { return State("FocusedRowIndex"); }
            set { ViewState["FocusedRowIndex"] = value; }
        }

        // The visible index of the row in edit, -2 for a new row, -1 for none.
        int EditIndex
        {
            get { return State("EditIndex"); }
        }

        public bool IsNewRowEditing
        {
            get { return EditIndex == -2; }
        }

        IEnumerable<GridViewDataColumn> DataColumns
        {
            get { return columns.OfType<GridViewDataColumn>(); }
        }

        void Raise<T>(EventHandler<T> handler, T e)
        {
            if (handler != null)
                handler(this, e);
        }

        IDataSource Source()
        {
            Control found = null;
            for (Control container = NamingContainer; found == null; container = container.NamingContainer)
                found = container.FindControl(DataSourceID);
            return (IDataSource)found;
        }

        public object GetRowValues(int visibleIndex, string fieldName)
        {
            return rows[visibleIndex][fieldName];
        }

        public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id)
        {
            return items[visibleIndex].Cells[column].FindControl(id);
        }

        public Control FindEditRowCellTemplateControl(GridViewDataColumn column, string id)
        {
            return edit.Cells[column].FindControl(id);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.PreLoad += delegate { Build(); };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!built)
                Build();
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            Build();
        }

        public override void DataBind()
        {
            Build();
        }

        // Selects the rows and makes a container for each, with its templates bound.
        void Build()
        {
            built = true;
            Source().GetView("").Select(DataSourceSelectArguments.Empty, data => rows = (DataView)data ?? new DataView(new DataTable()));
            foreach (Control item in items)
                Controls.Remove(item);
            items = Enumerable.Range(0, rows.Count).Select(i => Row(rows[i], i, false)).ToList();
        }

        GridViewRowContainer Row(DataRowView item, int index, bool editing)
        {
            GridViewRowContainer row = new GridViewRowContainer { DataItem = item, DataItemIndex = index, EnableViewState = false };
            Controls.Add(row);
            foreach (GridViewDataColumn column in DataColumns)
            {
                Control cell = row.Cells[column] = new PlaceHolder();
                row.Controls.Add(cell);
                ITemplate template = column.DataItemTemplate;
                if (template != null)
                    template.InstantiateIn(cell);
                else
                    cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(item[column.FieldName])));
            }
            row.DataBind();
            return row;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table border=\"1\"><tr>");
            foreach (GridViewColumn column in columns)
                writer.Write("<th>" + column.Caption + "</th>");
            writer.Write("</tr>");
            foreach (GridViewRowContainer row in items)
            {
                int i = row.DataItemIndex;
                ASPxGridViewTableRowEventArgs rowArgs = new ASPxGridViewTableRowEventArgs { RowType = GridViewRowType.Data, Row = new TableRow(), VisibleIndex = i };
                Raise(HtmlRowCreated, rowArgs);
                rowArgs.Row.RenderBeginTag(writer);
                foreach (GridViewColumn column in columns)
                {
                    writer.Write("<td>");
                    GridViewDataColumn data = column as GridViewDataColumn;
                    if (data != null)
                    {
                        Raise(HtmlDataCellPrepared, new ASPxGridViewTableDataCellEventArgs { DataColumn = data, VisibleIndex = i, CellValue = rows[i][data.FieldName] });
                        row.Cells[column].RenderControl(writer);
                    }
                    writer.Write("</td>");
                }
                rowArgs.Row.RenderEndTag(writer);
            }
            writer.Write("</table>");
        }
    }
}
