/*
 * Presents either a SQL statement or a stored procedure through one record-cursor interface. Each
 * constructor stores one source and nulls the other, and each member forwards to whichever source
 * is non-null. GetRowsWithData uses it as MoveFirst, MoveNext, reading Fields and checking Eof,
 * and calls CloseRecordset when done.
 */
using System;

using CCDB;
using CCPROJECTLib;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace HTMLReplacerNamespace
{
  [System.Runtime.InteropServices.ComVisible(false)]
  class Query
  {
    IDefProcedure _procedure = null;
    IDefSQL _sql = null;

    public Query(CCDB.IDefProcedure procedure)
    {
      _procedure = procedure;
      _sql = null;
    }
    public Query(CCDB.IDefSQL sql)
    {
      _sql = sql;
      _procedure = null;
    }
    public IDefFields Fields
    {
      get { 
        if (_sql != null)
        {
          return _sql.Fields;
        }
        if (_procedure != null)
        {
          return _procedure.Fields;
        }
        // This is reached only if the constructor was given null.
        return null;
      }
    }

    public void MoveNext()
    {
      if (_sql != null)
      {
        _sql.MoveNext();
      }
      if (_procedure != null)
      {
        _procedure.MoveNext();
      }
    }
    public void MoveFirst()
    {
      if (_sql != null)
      {
        _sql.MoveFirst();
      }
      if (_procedure != null)
      {
        _procedure.MoveFirst();
      }
    }
    /// <summary>
    /// Callers treat 0 as records remaining and any non-zero value as the end, so the -1 fallback
    /// reads as end-of-data.
    /// </summary>
    public Int32 Eof
    {
      get
      {
        if (_sql != null)
        {
          return _sql.Eof;
        }
        if (_procedure != null)
        {
          return _procedure.Eof;
        }
        return -1; 
      }
    }

    public void CloseRecordset()
    {
        if (_sql != null)
        {
          _sql.CloseRecordset();
        }
        if (_procedure != null)
        {
          _procedure.CloseRecordset();
        }
    }
  }
}
