/*
 * Accumulates a running count, minimum, maximum and sum over string values assigned one at a time,
 * and reports the aggregate chosen by FunctionName as a string. Each non-empty assignment to
 * NewValue raises Count, and if it parses as a number it also folds into min, max and sum. Reading
 * NewValue formats the chosen result with "." as the decimal separator, which is the same form the
 * setter parses. ClearCounter resets all state before a new group, and GetPersent expresses Sum as
 * a share of a total the caller supplies.
 */
using System;
using System.Linq;

using CCDB;
using CCPROJECTLib;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace HTMLReplacerNamespace
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class FieldFunctionsInfo
  {
    /// <summary>
    /// Until the first numeric value arrives, _min holds 0 as a placeholder, so this flag lets
    /// MinStr return empty instead of a false minimum.
    /// </summary>
    private bool _minIsSet = false;
    private double _min = 0;
    private bool _maxIsSet = false;
    private double _max = 0;
    private int Count = 0;
    public double Sum = 0;

    public string DataType = "Text";
    public string FunctionName;
    public string Mask;

    public string GetPersent(double totalSum)
    {
      // For example, Sum 25 and totalSum 200 give 12.5; a totalSum of 0 follows double division
      // and yields infinity or NaN rather than throwing.
      double val = Sum / totalSum * 100;
      return ToNumString(val);
    }

    public string NewValue
    {
      get
      {
        switch(FunctionName)
        {
          case "Count":
            return Count.ToString();
          case "Min":
            return MinStr;
          case "Max":
            return MaxStr;
          case "Avg":
            return AverageStr;
          case "Sum":
            return ToNumString(Sum);
        }
        // An unrecognised or null FunctionName yields an empty string.
        return "";
      }
      set
      {
        string alias = value;
        if (!String.IsNullOrEmpty(alias))
        {
          // Count is raised before parsing, so a non-numeric value still counts toward Count and
          // the Avg divisor while leaving min, max and sum unchanged.
          ++Count;
          try
          {
            // The culture is cloned so that setting the separators does not alter the shared
            // current-culture object; with these settings "1,234.5" parses as 1234.5.
            System.Globalization.NumberFormatInfo provider = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
            provider.NumberDecimalSeparator = ".";
            provider.NumberGroupSeparator = ",";
            provider.NumberDecimalDigits = 10;
            double val = Convert.ToDouble(alias, provider);
            // Min and Max are write-only setters that fold each value into the running extreme
            // instead of overwriting it.
            Min = val;
            Max = val;
            Sum += val;
          }
          catch (Exception)
          {

          }
        }
      }
    }

    private string AverageStr
    {
      get
      {
        if (Count > 0)
        {
          // For example, Sum 10 over Count 4 gives "2.5".
          double avg = (double)Sum / Count;
          return ToNumString(avg);
        }
        return "";
      }
    }

    private double Min
    {
      set
      {
        if (!_minIsSet)
        {
          _minIsSet = true;
          _min = value;
        }
        else
        {
          _min = Math.Min(value, _min);
        }
      }
    }

    private double Max
    {
      set
      {
        if (!_maxIsSet)
        {
          _maxIsSet = true;
          _max = value;
        }
        else
        {
          _max = Math.Max(value, _max);
        }
      }
    }

    private string MaxStr
    {
      get
      {
        if (_maxIsSet)
        {
          return ToNumString(_max);
        }
        return "";
      }
    }

    private string MinStr
    {
      get
      {
        if (_minIsSet)
        {
          return ToNumString(_min);
        }
        return "";
      }
    }

    public void ClearCounter()
    {
      // Clearing the flags makes the next parsed value become both the new minimum and the new
      // maximum.
      _min = _max = 0;
      _minIsSet = _maxIsSet = false;
      Count = 0;
      Sum = 0;
    }

    private string ToNumString(double num)
    {
      // "." is forced as the decimal separator regardless of the machine culture, so the output
      // matches the format the NewValue setter reads.
      System.Globalization.NumberFormatInfo provider = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
      provider.NumberDecimalSeparator = ".";
      provider.NumberGroupSeparator = ",";
      provider.NumberDecimalDigits = 10;
      return Convert.ToString(num, provider);
    }
  }
}
