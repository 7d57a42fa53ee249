/*
 * Holds an integer index together with a string value.
 */
using System;
using System.Runtime.InteropServices;


namespace HTMLReplacerNamespace
{
  [System.Runtime.InteropServices.ComVisible(false)]
  public class Pair
  {
    public int Index;
    public string Value;
    public Pair(int index, string value)
    {
      Index = index;
      Value = value;
    }
  }
}
