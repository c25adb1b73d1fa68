// Stand-in for DevExpress's ASPxGridView (no package of DevExpress is served here): binds its data source, renders
// its rows with their templates in a plain HTML table, edits them through the data source, and raises the events
// that the page handles. Its links post back "new", "edit:i", "update", "cancel" or "delete:i".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DevExpress.Web.ASPxEditors;
using DevExpress.Web.Data;

namespace DevExpress.Web.ASPxGridView;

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

    public void AddShowAll() => AddValue("(All)", "", "");

    public void AddValue(string displayText, string value, string query) =>
        Values.Add(new FilterValue { DisplayText = displayText, Value = value, Query = query });
}

public class GridViewColumn
{
    public string Caption { get; set; }
}

public class GridViewCommandColumn : GridViewColumn
{
    public bool ShowNewButton { get; set; }
    public bool ShowEditButton { get; set; }
    public bool ShowDeleteButton { get; set; }
}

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
    public GridViewColumn this[string fieldName] => Find(c => (c as GridViewDataColumn)?.FieldName == fieldName);
}

// The container of a row's templates, one control per data column in Cells.
public class GridViewRowContainer : Control, IDataItemContainer, INamingContainer
{
    public readonly Dictionary<GridViewColumn, Control> Cells = new Dictionary<GridViewColumn, Control>();
    public object DataItem { get; set; }
    public int DataItemIndex { get; set; }
    public int DisplayIndex => DataItemIndex;
}

[ParseChildren(true)]
public class ASPxGridView : Control, INamingContainer, IPostBackEventHandler
{
    List<GridViewRowContainer> items = new List<GridViewRowContainer>();
    GridViewRowContainer edit;
    DataView rows;
    string error;
    bool built;

    public string DataSourceID { get; set; }
    public string KeyFieldName { get; set; }
    public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

    public event EventHandler<ASPxGridViewEditorEventArgs> CellEditorInitialize;
    public event EventHandler<ASPxDataValidationEventArgs> RowValidating;
    public event EventHandler<ASPxDataInitNewRowEventArgs> InitNewRow;
    public event EventHandler<ASPxDataInsertingEventArgs> RowInserting;
    public event EventHandler<ASPxDataInsertedEventArgs> RowInserted;
    public event EventHandler<ASPxDataUpdatingEventArgs> RowUpdating;
    public event EventHandler<ASPxDataDeletedEventArgs> RowDeleted;
    public event EventHandler<ASPxGridViewTableRowEventArgs> HtmlRowCreated;
    public event EventHandler<ASPxGridViewTableDataCellEventArgs> HtmlDataCellPrepared;
    public event EventHandler<ASPxGridViewDetailRowButtonEventArgs> DetailRowGetButtonVisibility;
    public event EventHandler<ASPxGridViewDetailRowEventArgs> DetailRowExpandedChanged;
    public event EventHandler<ASPxGridViewHeaderFilterEventArgs> HeaderFilterFillItems;

    int State(string key) => (int?)ViewState[key] ?? -1;

    public int FocusedRowIndex
    {
        get => State("FocusedRowIndex");
        set => ViewState["FocusedRowIndex"] = value;
    }

    // The visible index of the row in edit, -2 for a new row, -1 for none; a change drops the edit row's controls.
    int EditIndex
    {
        get => State("EditIndex");
        set
        {
            ViewState["EditIndex"] = value;
            Controls.Remove(edit);
            edit = null;
        }
    }

    public bool IsNewRowEditing => EditIndex == -2;

    IEnumerable<GridViewDataColumn> DataColumns => Columns.OfType<GridViewDataColumn>();

    void Raise<T>(EventHandler<T> handler, T e) => handler?.Invoke(this, e);

    DataSourceView View()
    {
        Control found = null;
        for (Control container = NamingContainer; found == null; container = container.NamingContainer)
            found = container.FindControl(DataSourceID);
        return ((IDataSource)found).GetView("");
    }

    public object GetRowValues(int visibleIndex, string fieldName) => rows[visibleIndex][fieldName];

    public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id) =>
        items[visibleIndex].Cells[column].FindControl(id);

    public Control FindEditRowCellTemplateControl(GridViewDataColumn column, string id) => edit.Cells[column].FindControl(id);

    // Built before the page's Load, so that the edit row's editors are there to take what was posted.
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

    public override void DataBind() => Build();

    // Selects the rows and makes a container for each, with its templates bound; the edit row's stays while it edits.
    void Build()
    {
        built = true;
        View().Select(DataSourceSelectArguments.Empty, data => rows = (DataView)data ?? new DataView(new DataTable()));
        if (edit == null && EditIndex != -1)
        {
            DataTable blank = rows.Table.Clone();
            blank.Rows.Add(blank.NewRow());
            edit = Row(IsNewRowEditing ? blank.DefaultView[0] : rows[EditIndex], EditIndex, true);
            foreach (KeyValuePair<GridViewColumn, Control> cell in edit.Cells)
            {
                IEditor editor = cell.Value.Controls.OfType<IEditor>().FirstOrDefault();
                if (editor != null)
                    Raise(CellEditorInitialize, new ASPxGridViewEditorEventArgs { Column = (GridViewDataColumn)cell.Key, Editor = editor });
            }
        }
        foreach (Control item in items)
            Controls.Remove(item);
        items = Enumerable.Range(0, rows.Count).Select(i => Row(rows[i], i, false)).ToList();
    }

    GridViewRowContainer Row(DataRowView item, int index, bool editing)
    {
        GridViewRowContainer row = new GridViewRowContainer { DataItem = item, DataItemIndex = index, EnableViewState = false };
        if (editing)
            row.ID = "edit";
        Controls.Add(row);
        foreach (GridViewDataColumn column in DataColumns)
        {
            Control cell = row.Cells[column] = new PlaceHolder();
            row.Controls.Add(cell);
            ITemplate template = editing ? column.EditItemTemplate : column.DataItemTemplate;
            string text = Convert.ToString(item[column.FieldName]);
            if (template != null)
                template.InstantiateIn(cell);
            else if (editing)
                cell.Controls.Add(new ASPxTextBox { ID = column.FieldName, Text = text });
            else
                cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(text)));
        }
        row.DataBind();
        return row;
    }

    OrderedDictionary Keys(int index) => new OrderedDictionary { { KeyFieldName, rows[index][KeyFieldName] } };

    static bool Done(int affected, Exception exception) => false;

    public void RaisePostBackEvent(string eventArgument)
    {
        string[] command = eventArgument.Split(':');
        int index = command.Length > 1 ? int.Parse(command[1]) : -1;
        switch (command[0])
        {
            case "new":
                EditIndex = -2;
                Build();
                ASPxDataInitNewRowEventArgs init = new ASPxDataInitNewRowEventArgs { NewValues = new OrderedDictionary() };
                Raise(InitNewRow, init);
                foreach (DictionaryEntry value in init.NewValues)
                    if (edit.FindControl((string)value.Key) is ASPxTextBox box)
                        box.Text = Convert.ToString(value.Value);
                break;
            case "edit":
                EditIndex = index;
                break;
            case "cancel":
                EditIndex = -1;
                break;
            case "update":
                Update();
                break;
            case "delete":
                FocusedRowIndex = index;
                View().Delete(Keys(index), null, Done);
                Raise(RowDeleted, new ASPxDataDeletedEventArgs());
                break;
        }
    }

    // The values of the edit row's editors and two-way templates are checked, then inserted or updated.
    void Update()
    {
        OrderedDictionary values = new OrderedDictionary();
        foreach (GridViewDataColumn column in DataColumns)
            if (column.EditItemTemplate == null)
                values[column.FieldName] = ((ASPxTextBox)edit.FindControl(column.FieldName)).Text;
            else
                foreach (DictionaryEntry value in column.EditItemTemplate.ExtractValues(edit.Cells[column]))
                    values[value.Key] = value.Value;
        ASPxDataValidationEventArgs check = new ASPxDataValidationEventArgs { NewValues = values };
        Raise(RowValidating, check);
        if (check.RowError != null || check.Errors.Count > 0)
        {
            error = check.RowError + " " + string.Join(" ", check.Errors.Values);
            return;
        }
        if (IsNewRowEditing)
        {
            Raise(RowInserting, new ASPxDataInsertingEventArgs { NewValues = values });
            View().Insert(values, Done);
            Raise(RowInserted, new ASPxDataInsertedEventArgs { NewValues = values });
        }
        else
        {
            Raise(RowUpdating, new ASPxDataUpdatingEventArgs { NewValues = values });
            View().Update(Keys(EditIndex), values, null, Done);
        }
        EditIndex = -1;
    }

    void Link(HtmlTextWriter writer, string text, string argument) =>
        writer.Write("<a href=\"{0}\">{1}</a> ", Page.ClientScript.GetPostBackClientHyperlink(this, argument), text);

    // One cell a column; a command column's cell holds the links that the command column shows.
    void Cells(HtmlTextWriter writer, Action<GridViewDataColumn> data, Action<GridViewCommandColumn> commands)
    {
        foreach (GridViewColumn column in Columns)
        {
            writer.Write("<td>");
            if (column is GridViewDataColumn dataColumn)
                data(dataColumn);
            else
                commands((GridViewCommandColumn)column);
            writer.Write("</td>");
        }
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write("<table border=\"1\"><tr>");
        foreach (GridViewColumn column in Columns)
        {
            writer.Write("<th>" + column.Caption);
            if ((column as GridViewCommandColumn)?.ShowNewButton == true)
                Link(writer, "新增", "new");
            writer.Write("</th>");
        }
        writer.Write("</tr>");
        if (IsNewRowEditing)
            RenderEdit(writer);
        foreach (GridViewRowContainer row in items)
        {
            int i = row.DataItemIndex;
            if (i == EditIndex)
            {
                RenderEdit(writer);
                continue;
            }
            ASPxGridViewTableRowEventArgs created = new ASPxGridViewTableRowEventArgs { RowType = GridViewRowType.Data, Row = new TableRow(), VisibleIndex = i };
            Raise(HtmlRowCreated, created);
            created.Row.RenderBeginTag(writer);
            Cells(writer, column =>
            {
                Raise(HtmlDataCellPrepared, new ASPxGridViewTableDataCellEventArgs { DataColumn = column, VisibleIndex = i, CellValue = rows[i][column.FieldName] });
                row.Cells[column].RenderControl(writer);
            }, commands =>
            {
                if (commands.ShowEditButton)
                    Link(writer, "修改", "edit:" + i);
                if (commands.ShowDeleteButton)
                    Link(writer, "刪除", "delete:" + i);
            });
            created.Row.RenderEndTag(writer);
        }
        writer.Write("</table>");
    }

    void RenderEdit(HtmlTextWriter writer)
    {
        writer.Write("<tr>");
        Cells(writer, column => edit.Cells[column].RenderControl(writer), commands =>
        {
            Link(writer, "更新", "update");
            Link(writer, "取消", "cancel");
        });
        writer.Write("</tr>");
        if (error != null)
            writer.Write("<tr><td colspan=\"99\">" + HttpUtility.HtmlEncode(error) + "</td></tr>");
    }
}
