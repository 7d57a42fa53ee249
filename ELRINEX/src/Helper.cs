/*
 * Static checks over metadata rows: whether a key entry is enabled, whether a column row is a
 * primary key, and whether two rows lie in the same catalog and schema. IsFieldPrimaryKey scans
 * the PRIMARY_KEYS rows for a name match and confirms it with IsObjectsInOneCatalogSchema, which
 * first requires IsObjectsInOneCatalog to agree. Catalog and schema are read from the first
 * present, non-null column among the generic, FK_ and PK_ variants, so rows from different
 * collections can be compared.
 */
using System;

namespace ELRINEX {
  public static class Helper {

    /// <summary>
    /// Checks whether field key enabled in keys result or not.
    /// </summary>
    /// <param name="keyRecord">Row in PRIMARY_KEYS collection with field properties.</param>
    /// <returns><b>True</b> if key enabled, otherwise <b>false</b>.</returns>
    public static bool IsPkEnabled( DataRowEx keyRecord ) {
      // A missing ENABLED column and a DBNull value both count as disabled; otherwise the cell is
      // unboxed straight to bool.
      if( !keyRecord.Table.Columns.Contains( "ENABLED" ) || DBNull.Value.Equals( keyRecord[ "ENABLED" ] ) ) {
        return false;
      } else {
        return (bool)keyRecord[ "ENABLED" ];
      }
    }

    /// <summary>
    /// Checks whether field is Primary Key or not.
    /// </summary>
    /// <param name="fieldRecord">
    /// Row in COLUMNS or ColumnsEx collection.
    /// </param>
    /// <returns>
    /// <b>True</b> if field is Primary Key, otherwise <b>false</b>.
    /// </returns>
    public static bool IsFieldPrimaryKey( DataRowEx fieldRecord, DataTableEx primaryKeysCollection ) {
      // Any failed guard gives false instead of an exception: the collection must be named exactly
      // PRIMARY_KEYS (case-sensitive) and carry both PK_ columns, and the field row must have
      // non-null COLUMN_NAME and TABLE_NAME.
      if (primaryKeysCollection == null || 
        !primaryKeysCollection.TableName.Equals("PRIMARY_KEYS") ||
        !primaryKeysCollection.Columns.Contains("PK_COLUMN_NAME") ||
        !primaryKeysCollection.Columns.Contains("PK_TABLE_NAME") ||
        fieldRecord == null || 
        !fieldRecord.Table.Columns.Contains("COLUMN_NAME") || 
        DBNull.Value.Equals(fieldRecord["COLUMN_NAME"]) || 
        !fieldRecord.Table.Columns.Contains("TABLE_NAME") || 
        DBNull.Value.Equals(fieldRecord["TABLE_NAME"]))
      
        return false;
      
      foreach (DataRowEx kr in primaryKeysCollection.Rows) {
        // Key rows with a null table or column name are skipped rather than ending the search.
        if (!DBNull.Value.Equals(kr["PK_TABLE_NAME"]) && !DBNull.Value.Equals(kr["PK_COLUMN_NAME"])) {
        string kn = kr["PK_COLUMN_NAME"] as string;
        string tn = kr["PK_TABLE_NAME"] as string;
        // string.Equals(object) matches only a string cell with identical, case-sensitive text;
        // the first row matching column, table, catalog and schema returns true.
        if (kn.Equals(fieldRecord["COLUMN_NAME"]) && tn.Equals(fieldRecord["TABLE_NAME"]) && IsObjectsInOneCatalogSchema(kr, fieldRecord))
          return true;
        }
      }
      return false;
    }

    public static bool IsObjectsInOneCatalog(DataRowEx a, DataRowEx b)
    {
        // Null stands for no known catalog on that row.
        string aCat = null;
        string bCat = null;
        // Priority is CATALOG_NAME, then FK_TABLE_CATALOG, then PK_TABLE_CATALOG; only the first
        // present, non-null one is used.
        if (a.Table.Columns.Contains("CATALOG_NAME") && !DBNull.Value.Equals(a["CATALOG_NAME"]))
        {
            aCat = a["CATALOG_NAME"] as string;
        }
        else if (a.Table.Columns.Contains("FK_TABLE_CATALOG") && !DBNull.Value.Equals(a["FK_TABLE_CATALOG"]))
        {
            aCat = a["FK_TABLE_CATALOG"] as string;
        }
        else if (a.Table.Columns.Contains("PK_TABLE_CATALOG") && !DBNull.Value.Equals(a["PK_TABLE_CATALOG"]))
        {
            aCat = a["PK_TABLE_CATALOG"] as string;
        }
        if (b.Table.Columns.Contains("CATALOG_NAME") && !DBNull.Value.Equals(b["CATALOG_NAME"]))
        {
            bCat = b["CATALOG_NAME"] as string;
        }
        else if (b.Table.Columns.Contains("FK_TABLE_CATALOG") && !DBNull.Value.Equals(b["FK_TABLE_CATALOG"]))
        {
            bCat = b["FK_TABLE_CATALOG"] as string;
        }
        else if (b.Table.Columns.Contains("PK_TABLE_CATALOG") && !DBNull.Value.Equals(b["PK_TABLE_CATALOG"]))
        {
            bCat = b["PK_TABLE_CATALOG"] as string;
        }
        // Ordinal, case-sensitive comparison: "db1" against "db1" matches, "db1" against null does
        // not, and two rows with no catalog count as the same.
        return ((aCat == null) && (bCat == null)) || string.Equals(aCat, bCat);
    }

    public static bool IsObjectsInOneCatalogSchema(DataRowEx a, DataRowEx b)
    {
        string aSchema = null;
        string bSchema = null;

        // Same priority as for catalogs: SCHEMA_NAME, then FK_TABLE_SCHEMA, then PK_TABLE_SCHEMA.
        if (a.Table.Columns.Contains("SCHEMA_NAME") && !DBNull.Value.Equals(a["SCHEMA_NAME"]))
        {
            aSchema = a["SCHEMA_NAME"] as string;
        }
        else if (a.Table.Columns.Contains("FK_TABLE_SCHEMA") && !DBNull.Value.Equals(a["FK_TABLE_SCHEMA"]))
        {
            aSchema = a["FK_TABLE_SCHEMA"] as string;
        }
        else if (a.Table.Columns.Contains("PK_TABLE_SCHEMA") && !DBNull.Value.Equals(a["PK_TABLE_SCHEMA"]))
        {
            aSchema = a["PK_TABLE_SCHEMA"] as string;
        }
        if (b.Table.Columns.Contains("SCHEMA_NAME") && !DBNull.Value.Equals(b["SCHEMA_NAME"]))
        {
            bSchema = b["SCHEMA_NAME"] as string;
        }
        else if (b.Table.Columns.Contains("FK_TABLE_SCHEMA") && !DBNull.Value.Equals(b["FK_TABLE_SCHEMA"]))
        {
            bSchema = b["FK_TABLE_SCHEMA"] as string;
        }
        else if (b.Table.Columns.Contains("PK_TABLE_SCHEMA") && !DBNull.Value.Equals(b["PK_TABLE_SCHEMA"]))
        {
            bSchema = b["PK_TABLE_SCHEMA"] as string;
        }
        // The catalog check runs first and short-circuits. Example: catalogs "a" and "a" with both
        // schemas null gives true.
        return IsObjectsInOneCatalog(a, b) && (((aSchema == null) && (bSchema == null)) || string.Equals(aSchema, bSchema));
    }

  }
}
