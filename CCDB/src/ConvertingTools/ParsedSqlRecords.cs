/*
 * Declares plain value records whose fields describe a field reference, a table reference, a
 * parameter, a join between two table fields, and an internal table record, plus an internal enum
 * of token kinds. None of these types has any behaviour; they only carry strings and flags.
 * Because they are structs, assignment copies every field, so changing a copy taken from a list or
 * array leaves the stored element as it was.
 */
namespace CCDB.ConvertingTools
{
//*******************************************************************************
public struct fieldName
//*******************************************************************************
{
  /// <summary>
  /// A default fieldName has every string null and both flags false, so a reader cannot assume
  /// TableName or Alias has been set.
  /// </summary>
  public string   strFieldName;
  public string   TableName;
  public bool     IsPrimaryKey;
  public bool     IsExpression;
  public string   Alias;
};
//*******************************************************************************
public struct tableName
//*******************************************************************************
{
  public string   Name;
  public string   Schema;
  public string   Alias;
};
//*******************************************************************************
public struct tableParameter
//*******************************************************************************
{
	public string		conditionType;
	public bool			useIsNull;
    public string       fieldName;
    public string       dataType; 
    public string       searchConditionType; 
	public string		parameterType;
	public string		logicOperation;
    public string       defaultValue;
	public string		DBFormat;
	public string		format;
	public string		parameterSource;
	public string       expression;
};
//*******************************************************************************
public struct JoinLink
//*******************************************************************************
{
	public string strTableLeft;
	public string strFieldLeft;
	public string strTableRigth;
	public string strFieldRigth;
	public string strRelationType;
};
//*******************************************************************************
[System.Runtime.InteropServices.ComVisible(false)]
internal enum TokenType
//*******************************************************************************
{
	/// <summary>
	/// Every value from 0 to 6 is written out, so reordering the members leaves each number
	/// unchanged.
	/// </summary>
	ID = 0,
	VALUE = 1,
	EOF = 2,
	DOT = 3,
	NULL = 4,
	OPERATOR = 5,
	SEPARATOR = 6,
};
//*******************************************************************************
}       //end namespace CCDB.ConvertingTools
namespace CCDB.Parsers
{
    internal struct CCSTableRecord
  {
    public string Schema;
    public string Name;
    public string Alias;
  }
}       //end namespace CCDB.Parsers
