// Stand-in for DevExpress's data event arguments (no package of DevExpress is served here): the members the page uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using DevExpress.Web.ASPxGridView;

namespace DevExpress.Web.Data;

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
