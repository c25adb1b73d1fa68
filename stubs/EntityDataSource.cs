// Stand-in for EntityDataSource, which Mono lacks and no registry serves: a SqlDataSource on the connection "dbo", whose
// entity set is a table, "it.X" in Where the column X; it inserts, updates and deletes what it is handed.
using System.Collections;
using System.Configuration;
using System.Linq;

namespace System.Web.UI.WebControls;

public class EntityDataSource : SqlDataSource
{
    public EntityDataSource()
    {
        ConnectionString = ConfigurationManager.ConnectionStrings["dbo"].ConnectionString;
        ProviderName = ConfigurationManager.ConnectionStrings["dbo"].ProviderName;
    }

    public string EntitySetName { get; set; }
    public ParameterCollection WhereParameters => SelectParameters;

    public string Where
    {
        get => (string)ViewState["Where"] ?? "";
        set => ViewState["Where"] = value;
    }

    protected override SqlDataSourceView CreateDataSourceView(string viewName) => new View(this, viewName);

    class View : SqlDataSourceView
    {
        readonly EntityDataSource owner;

        // Mono's LoadViewState needs the where parameters made.
        public View(EntityDataSource owner, string name) : base(owner, name, HttpContext.Current)
        {
            this.owner = owner;
            _ = SelectParameters;
        }

        static string Join(IDictionary values, string format, string separator) =>
            string.Join(separator, values.Keys.Cast<string>().Select(key => string.Format(format, key)));

        protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
        {
            // Where becomes plain SQL with each "it." removed, whereas EntityDataSource parses it
            // as Entity SQL.
            SelectCommand = "select * from " + owner.EntitySetName + (owner.Where == "" ? "" : " where " + owner.Where.Replace("it.", ""));
            return base.ExecuteSelect(arguments);
        }

        /// <summary>
        /// Nothing checks EnableInsert, EnableUpdate or EnableDelete as EntityDataSource does, so
        /// every insert, update or delete runs.
        /// </summary>
        protected override int ExecuteInsert(IDictionary values)
        {
            InsertCommand = "insert into " + owner.EntitySetName + " (" + Join(values, "{0}", ", ") + ") values (" + Join(values, "@{0}", ", ") + ")";
            return base.ExecuteInsert(values);
        }

        protected override int ExecuteUpdate(IDictionary keys, IDictionary values, IDictionary oldValues)
        {
            UpdateCommand = "update " + owner.EntitySetName + " set " + Join(values, "{0} = @{0}", ", ") + " where " + Join(keys, "{0} = @{0}", " and ");
            return base.ExecuteUpdate(keys, values, oldValues);
        }

        protected override int ExecuteDelete(IDictionary keys, IDictionary oldValues)
        {
            DeleteCommand = "delete from " + owner.EntitySetName + " where " + Join(keys, "{0} = @{0}", " and ");
            return base.ExecuteDelete(keys, oldValues);
        }
    }
}
