/*
 * Holds an ordered list of procedure definitions for one connection and finds them by position or
 * by name. Name lookup is a linear scan. It accepts either the bare name or, when the connection's
 * SqlUseSchema flag is set, the "schema.name" form. The string indexer and Contains both use that
 * same scan.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace CCDB
{
	/// <summary>
	/// Summary description for DefProcedures.
	/// </summary>
	[Guid("c2a5d57d-f477-4cb4-a412-a911b171b08e")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("CCDB5.DefProcedures")]
	public class DefProcedures : IDefProcedures
	{
		private Connection connection;
		private Collection<IDefProcedure> _procedures;

		#region Construction/Destruction
		public DefProcedures(Connection connection)
		{
			_procedures = new Collection<IDefProcedure>();
			// The connection is stored without a check and is read only by Find, which reads its
			// SqlUseSchema flag for each procedure whose bare name does not match.
			this.connection = connection;
		}
		#endregion

		#region Methods
		public void Add(IDefProcedure procedure)
		{
			_procedures.Add(procedure);
		}

		public void Remove(IDefProcedure procedure)
		{
			_procedures.Remove(procedure);
		}

		public void Clear()
		{
			_procedures.Clear();
		}

		/// <summary>
		/// Returns the first match in list order. Matching is exact and case-sensitive, so
		/// "dbo.MyProc" matches a procedure with Schema "dbo" and Name "MyProc" only while
		/// SqlUseSchema is true. A null name throws from name.Equals.
		/// </summary>
		private IDefProcedure Find(string name)
		{
			foreach (IDefProcedure procedure in _procedures)
			{
				if (name.Equals(procedure.Name))
					return procedure;
				if (connection.SqlUseSchema)
				{
					string tmp = string.Format("{0}.{1}", procedure.Schema, procedure.Name);
					if (string.Equals(tmp, name))
					{
						return procedure;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Количество определений процедур.
		/// </summary>
		/// <returns>Количество определений процедур.</returns>
		public int Count()
		{
			return _procedures.Count;
		}

		/// <summary>
        /// Позволяет получить определение процедуры по ее порядковому номеру или имени.
		/// </summary>
		public IDefProcedure this[object key]
		{
			get
			{
				if (key is string)
					return Find((string)key);
				else if ((key is int) || (key is Int16))
				{
					// Only int and Int16 keys are treated as indexes. Other key types, such as
					// long, return null, and so does an index outside 0 to Count-1.
					int index = Convert.ToInt32(key);
					if ((index >= 0) && (index < _procedures.Count))
						return _procedures[index];
					return null;
				}
				else
					return null;
			}
		}

		/// <summary>
		/// Возвращает признак наличия определения процедуры в коллекции.
		/// </summary>
		/// <param name="procedureName">Имя процедуры.</param>
        public bool Contains(string procedureName)
        {
            return null != Find(procedureName);
        }
		#endregion

		#region IDefProcedures Members

		int IDefProcedures.Count
		{
			get 
			{
				return Count();
			}
		}
		#endregion
	};
}
