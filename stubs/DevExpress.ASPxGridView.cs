// Stand-in for DevExpress's ASPxGridView (no package of DevExpress is served here): shows, edits and filters the rows of
// its data source and raises the page's events. Its links post "edit:i" (-2 new, -1 cancel), "update", "delete:i", "detail:i".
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

public class ASPxGridViewEditorEventArgs : EventArgs { public GridViewDataColumn Column; public IEditor Editor; }

public class ASPxGridViewTableRowEventArgs : EventArgs { public GridViewRowType RowType; public TableRow Row; }

public class ASPxGridViewTableDataCellEventArgs : EventArgs { public GridViewDataColumn DataColumn; public int VisibleIndex; public object CellValue; }

public class ASPxGridViewDetailRowButtonEventArgs : EventArgs { public int VisibleIndex; public GridViewDetailRowButtonState ButtonState; }

public class ASPxGridViewDetailRowEventArgs : EventArgs { public int VisibleIndex; }

public class FilterValue { public string DisplayText, Query; }

public class ASPxGridViewHeaderFilterEventArgs : EventArgs
{
    public GridViewDataColumn Column;
    public List<FilterValue> Values = new();

    public void AddShowAll() => AddValue("(All)", "", "");

    /// <summary>
    /// The value argument is dropped and only the display text and query are kept, while
    /// DevExpress's header filter item also keeps its value.
    /// </summary>
    public void AddValue(string displayText, string value, string query) => Values.Add(new FilterValue { DisplayText = displayText, Query = query });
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

    public ITemplate DataItemTemplate { get; set; }

    [TemplateContainer(typeof(GridViewRowContainer), BindingDirection.TwoWay)]
    public IBindableTemplate EditItemTemplate { get; set; }
}

public class GridViewColumnCollection : List<GridViewColumn>
{
    public GridViewColumn this[string fieldName] => Find(c => (c as GridViewDataColumn)?.FieldName == fieldName);
}

public class GridViewTemplates
{
    public ITemplate DetailRow { get; set; }
}

public class GridViewRowContainer : Control, IDataItemContainer, INamingContainer
{
    public readonly Dictionary<GridViewColumn, Control> Cells = new();
    public object DataItem { get; set; }
    public int DataItemIndex { get; set; }
    public int DisplayIndex => DataItemIndex;
}

[ParseChildren(true)]
public class ASPxGridView : Control, INamingContainer, IPostBackEventHandler
{
    List<GridViewRowContainer> items = new();
    GridViewRowContainer edit, detail;
    DataView rows;
    string error;

    public string DataSourceID { get; set; }
    public string KeyFieldName { get; set; }
    public GridViewColumnCollection Columns { get; } = new();
    public GridViewTemplates Templates { get; } = new();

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

    // The row in edit (-2 a new one) and the row whose detail is shown; a change drops the controls of both.
    int State(string key) => (int?)ViewState[key] ?? -1;
    int EditIndex => State("EditIndex");
    int Expanded => State("Expanded");
    string Filter => (string)ViewState["Filter"] ?? "";

    void Set(string key, int value)
    {
        ViewState[key] = value;
        Controls.Remove(edit);
        Controls.Remove(detail);
        edit = detail = null;
    }

    /// <summary>
    /// Only stored in view state; nothing here renders or moves the focus, unlike DevExpress, which
    /// highlights the focused row when row focusing is on.
    /// </summary>
    public int FocusedRowIndex
    {
        get => State("FocusedRowIndex");
        set => ViewState["FocusedRowIndex"] = value;
    }

    public bool IsNewRowEditing => EditIndex == -2;

    IEnumerable<GridViewDataColumn> DataColumns => Columns.OfType<GridViewDataColumn>();

    DataSourceView View()
    {
        Control found = null;
        for (Control container = NamingContainer; found == null; container = container.NamingContainer)
            found = container.FindControl(DataSourceID);
        return ((IDataSource)found).GetView("");
    }

    public object GetRowValues(int visibleIndex, string fieldName) => rows[visibleIndex][fieldName];

    /// <summary>
    /// The column is ignored and the whole row is searched by ID, unlike DevExpress, which looks in
    /// that column's template only.
    /// </summary>
    public Control FindRowCellTemplateControl(int visibleIndex, GridViewDataColumn column, string id) => items[visibleIndex].FindControl(id);

    /// <summary>
    /// Likewise searches the whole edit row, whatever column is passed.
    /// </summary>
    public Control FindEditRowCellTemplateControl(GridViewDataColumn column, string id) => edit.FindControl(id);

    // Built before the page's Load too, for the page to find the detail row, and the edit row to take what was posted.
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Page.PreLoad += delegate { Build(); };
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        Build();
    }

    /// <summary>
    /// Only reselects and rebuilds the rows without calling base.DataBind, so no DataBinding event
    /// is raised, unlike Control.DataBind.
    /// </summary>
    public override void DataBind() => Build();

    void Build()
    {
        View().Select(DataSourceSelectArguments.Empty, data => rows = (DataView)data ?? new DataView(new DataTable()));
        rows.RowFilter = Filter;
        if (detail == null && Expanded >= 0)
        {
            Templates.DetailRow.InstantiateIn(detail = new GridViewRowContainer { ID = "detail" });
            Controls.AddAt(0, detail);
        }
        if (edit == null && EditIndex != -1)
        {
            DataTable blank = rows.Table.Clone();
            blank.Rows.Add(blank.NewRow());
            edit = Row(IsNewRowEditing ? blank.DefaultView[0] : rows[EditIndex], EditIndex, true);
            foreach (GridViewDataColumn column in DataColumns)
            {
                IEditor editor = edit.Cells[column].Controls.OfType<IEditor>().FirstOrDefault();
                if (editor != null)
                    CellEditorInitialize?.Invoke(this, new ASPxGridViewEditorEventArgs { Column = column, Editor = editor });
            }
        }
        items.ForEach(Controls.Remove);
        items = Enumerable.Range(0, rows.Count).Select(i => Row(rows[i], i, false)).ToList();
    }

    GridViewRowContainer Row(DataRowView item, int index, bool editing)
    {
        GridViewRowContainer row = new() { ID = editing ? "edit" : null, DataItem = item, DataItemIndex = index, EnableViewState = false };
        Controls.Add(row);
        foreach (GridViewDataColumn column in DataColumns)
        {
            row.Controls.Add(row.Cells[column] = new PlaceHolder());
            ITemplate template = editing ? column.EditItemTemplate : column.DataItemTemplate;
            string text = Convert.ToString(item[column.FieldName]);
            if (template != null)
                template.InstantiateIn(row.Cells[column]);
            else
                row.Cells[column].Controls.Add(editing ? new ASPxTextBox { ID = column.FieldName, Text = text } : new LiteralControl(HttpUtility.HtmlEncode(text)));
        }
        row.DataBind();
        return row;
    }

    OrderedDictionary Keys(int index) => new OrderedDictionary { { KeyFieldName, rows[index][KeyFieldName] } };

    public void RaisePostBackEvent(string eventArgument)
    {
        string command = eventArgument.Split(':')[0], value = eventArgument.Substring(command.Length).TrimStart(':');
        int.TryParse(value, out int index);
        if (command == "edit")
        {
            Set("EditIndex", index);
            if (!IsNewRowEditing)
                return;
            Build();
            InitNewRow?.Invoke(this, new ASPxDataInitNewRowEventArgs { NewValues = new OrderedDictionary() });
        }
        else if (command == "update")
            Update();
        else if (command == "delete")
        {
            View().Delete(Keys(index), null, (affected, exception) => false);
            RowDeleted?.Invoke(this, new ASPxDataDeletedEventArgs { Values = rows[index] });
        }
        else if (command == "detail")
        {
            Set("Expanded", index == Expanded ? -1 : index);
            Build();
            DetailRowExpandedChanged?.Invoke(this, new ASPxGridViewDetailRowEventArgs { VisibleIndex = index });
        }
        else if (command == "filter")
        {
            ViewState["Filter"] = value;
            Set("EditIndex", -1);
            Set("Expanded", -1);
        }
    }

    void Update()
    {
        OrderedDictionary values = new();
        foreach (GridViewDataColumn column in DataColumns)
            if (column.EditItemTemplate == null)
                values[column.FieldName] = ((ASPxTextBox)edit.FindControl(column.FieldName)).Text is { Length: > 0 } text ? text : null;
            else
                foreach (DictionaryEntry value in column.EditItemTemplate.ExtractValues(edit.Cells[column]))
                    values[value.Key] = value.Value;
        ASPxDataValidationEventArgs check = new() { NewValues = values };
        RowValidating?.Invoke(this, check);
        if (check.RowError != null || check.Errors.Count > 0)
        {
            error = check.RowError + " " + string.Join(" ", check.Errors.Values);
            return;
        }
        if (IsNewRowEditing)
        {
            RowInserting?.Invoke(this, new ASPxDataInsertingEventArgs { NewValues = values });
            View().Insert(values, (affected, exception) => false);
            RowInserted?.Invoke(this, new ASPxDataInsertedEventArgs { NewValues = values });
        }
        else
        {
            RowUpdating?.Invoke(this, new ASPxDataUpdatingEventArgs { NewValues = values });
            View().Update(Keys(EditIndex), values, null, (affected, exception) => false);
        }
        Set("EditIndex", -1);
    }

    string Link(bool shown, string text, string argument) =>
        shown ? "<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, argument) + "\">" + text + "</a> " : "";

    void Cells(HtmlTextWriter writer, string first, Action<GridViewDataColumn> data, Func<GridViewCommandColumn, string> links)
    {
        writer.Write("<td>" + first + "</td>");
        foreach (GridViewColumn column in Columns)
        {
            writer.Write("<td>");
            if (column is GridViewDataColumn dataColumn)
                data(dataColumn);
            else
                writer.Write(links((GridViewCommandColumn)column));
            writer.Write("</td>");
        }
    }

    protected override void Render(HtmlTextWriter writer)
    {
        writer.Write("<table border=\"1\"><tr><th></th>");
        foreach (GridViewColumn column in Columns)
        {
            writer.Write("<th>" + column.Caption + Link((column as GridViewCommandColumn)?.ShowNewButton == true, "新增", "edit:-2"));
            ASPxGridViewHeaderFilterEventArgs filter = new() { Column = column as GridViewDataColumn };
            if (filter.Column != null)
                HeaderFilterFillItems?.Invoke(this, filter);
            if (filter.Values.Count > 0)
                writer.Write("<select onchange=\"__doPostBack('" + UniqueID + "', 'filter:' + this.value)\">" + string.Concat(filter.Values.Select(v =>
                    "<option value=\"" + HttpUtility.HtmlAttributeEncode(v.Query) + (v.Query == Filter ? "\" selected>" : "\">") + v.DisplayText + "</option>")) + "</select>");
            writer.Write("</th>");
        }
        writer.Write("</tr>");
        if (IsNewRowEditing)
            RenderEdit(writer);
        // Every row is written with no pager, whereas DevExpress shows pages of ten rows by
        // default.
        foreach (GridViewRowContainer row in items)
        {
            int i = row.DataItemIndex;
            if (i == EditIndex)
                RenderEdit(writer);
            else
            {
                ASPxGridViewTableRowEventArgs created = new() { RowType = GridViewRowType.Data, Row = new TableRow() };
                HtmlRowCreated?.Invoke(this, created);
                ASPxGridViewDetailRowButtonEventArgs button = new() { VisibleIndex = i };
                DetailRowGetButtonVisibility?.Invoke(this, button);
                created.Row.RenderBeginTag(writer);
                Cells(writer, Link(button.ButtonState == GridViewDetailRowButtonState.Visible, i == Expanded ? "-" : "+", "detail:" + i), column =>
                {
                    HtmlDataCellPrepared?.Invoke(this, new ASPxGridViewTableDataCellEventArgs { DataColumn = column, VisibleIndex = i, CellValue = rows[i][column.FieldName] });
                    row.Cells[column].RenderControl(writer);
                }, commands => Link(commands.ShowEditButton, "修改", "edit:" + i) + Link(commands.ShowDeleteButton, "刪除", "delete:" + i));
                created.Row.RenderEndTag(writer);
            }
            if (i == Expanded)
            {
                writer.Write("<tr><td colspan=\"99\">");
                detail.RenderControl(writer);
                writer.Write("</td></tr>");
            }
        }
        writer.Write("</table>");
    }

    void RenderEdit(HtmlTextWriter writer)
    {
        writer.Write("<tr>");
        Cells(writer, "", column => edit.Cells[column].RenderControl(writer), commands => Link(true, "更新", "update") + Link(true, "取消", "edit:-1"));
        writer.Write("</tr>");
        if (error != null)
            writer.Write("<tr><td colspan=\"99\">" + HttpUtility.HtmlEncode(error) + "</td></tr>");
    }
}
