// Stand-in for System.Web.UI.WebControls.EntityDataSource, which Mono lacks and no served package has:
// a SqlDataSource on the connection string "dbo", its entity set a table, "it.X" in Where the column X,
// and insert, update and delete, where enabled, built from the values and keys that it is handed.
using System.Collections;
using System.Configuration;
using System.Linq;

namespace System.Web.UI.WebControls
{
    public class EntityDataSource : SqlDataSource
    {
        public EntityDataSource()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["dbo"];
            ConnectionString = settings.ConnectionString;
            ProviderName = settings.ProviderName;
        }

        public string EntitySetName { get; set; }
        public bool EnableInsert { get; set; }
        public bool EnableUpdate { get; set; }
        public bool EnableDelete { get; set; }

        public string Where
        {
            get { return (string)ViewState["Where"] ?? ""; }
            set { ViewState["Where"] = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ParameterCollection WhereParameters
        {
            get { return SelectParameters; }
        }

        protected override SqlDataSourceView CreateDataSourceView(string viewName)
        {
            return new EntityView(this, viewName);
        }

        class EntityView : SqlDataSourceView
        {
            readonly EntityDataSource owner;

            public EntityView(EntityDataSource owner, string name) : base(owner, name, HttpContext.Current)
            {
                this.owner = owner;
            }

            public override bool CanInsert { get { return owner.EnableInsert; } }
            public override bool CanUpdate { get { return owner.EnableUpdate; } }
            public override bool CanDelete { get { return owner.EnableDelete; } }

            static string Join(IDictionary values, string format, string separator)
            {
                return string.Join(separator, values.Keys.Cast<string>().Select(k => string.Format(format, k)));
            }

            protected override IEnumerable ExecuteSelect(DataSourceSelectArguments arguments)
            {
                SelectCommand = "select * from " + owner.EntitySetName + (owner.Where == "" ? "" : " where " + owner.Where.Replace("it.", ""));
                return base.ExecuteSelect(arguments);
            }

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
}
