/*
 * Declares a string-to-string attribute map and ActionItem, a property bag that locates an action
 * by catalog, schema, table and column together with its event group, event name, action name and
 * attributes. Neither type checks or fills in any value.
 */
using System;
using System.Collections.Generic;

namespace ELRINEX.Structure {
  /// <summary>
  /// Keys use the default Dictionary comparer, so attribute names are case-sensitive and adding a
  /// duplicate with Add throws.
  /// </summary>
  public class AttributeCollection : Dictionary<String, String> {
  }

  public class ActionItem
  {
    #region Закрытые поля

    String _catalog;
    String _schema;
    String _table;
    String _column;

    EventGroup _group;
    String _event;

    String _Action;

    /// <summary>
    /// Stays null until assigned; the constructor does not create a collection.
    /// </summary>
    AttributeCollection _attributes;

    #endregion


    public ActionItem() { }


    public String Catalog { get { return _catalog; } set { _catalog = value; } }
    public String Schema { get { return _schema; } set { _schema = value; } }
    public String Table { get { return _table; } set { _table = value; } }
    public String Column { get { return _column; } set { _column = value; } }
    public EventGroup Group { get { return _group; } set { _group = value; } }
    public String Event { get { return _event; } set { _event = value; } }
    public String Action { get { return _Action; } set { _Action = value; } }
    public AttributeCollection Attributes { get { return _attributes; } set { _attributes = value; } }
  }
}
