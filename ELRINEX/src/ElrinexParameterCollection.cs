/*
 * Holds a command's parameters in two stores kept in step: an ordered list that gives positions
 * and enumeration, and a dictionary keyed by ParameterName that gives lookup by name. Every add,
 * insert, set and remove path updates both stores, and a name that is already present is not
 * stored a second time. The typed overloads and the DbParameterCollection overrides all lead into
 * a few core routines: Add, Insert, Remove, RemoveAt and the two SetElrinexParameter variants.
 * Most of these ignore objects that are not ElrinexParameter instead of rejecting them.
 */
using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace ELRINEX
{
	public sealed class ElrinexParameterCollection: DbParameterCollection
	{
		#region Данные
		
		/// <summary>
		/// Ordered store; the positions returned by IndexOf and used by the int indexer refer to
		/// this list.
		/// </summary>
		private List<object> collection = new List<object>();
		
		/// <summary>
		/// Name lookup; each key equals the ParameterName of the same object held in collection.
		/// </summary>
		private Dictionary<string, ElrinexParameter> dictionary = new Dictionary<string, ElrinexParameter>();
		
		#endregion
		
		#region Методы
		
		#region Инициализация
		
		internal ElrinexParameterCollection()
		{
			
		}
		#endregion
		
		#region DbParameterCollection
		
		public override int Count 
		{
			get 
			{
				return collection.Count;
			}
		}
		
		public override bool IsFixedSize 
		{
			get 
			{
				return ((IList)collection).IsFixedSize;
			}
		}
		
		public override bool IsReadOnly 
		{
			get 
			{
				return ((IList)collection).IsReadOnly;
			}
		}
		
		public override bool IsSynchronized 
		{
			get 
			{
				return ((ICollection)collection).IsSynchronized;
			}
		}
				
		public override object SyncRoot 
		{
			get 
			{
				return ((ICollection)collection).SyncRoot;
			}
		}
		
		public ElrinexParameter this[int index] 
		{
			get
			{
				return (ElrinexParameter)collection[index];
			}
			set 
			{
				SetParameter(index, value);
			}
			
		}
		
		
		public ElrinexParameter this[string parameterName] 
		{
			get 
			{
				// An unknown name throws KeyNotFoundException here, while GetParameter(string)
				// returns null for it.
				return dictionary[parameterName];
			}
			set 
			{
				SetParameter(parameterName, value);
			}
		}
		
		public override int Add(object value) 
		{
			if (value is ElrinexParameter)
			{
				Add((ElrinexParameter)value);
				// When the name was already taken, Add stores nothing, so IndexOf searches for
				// this object and returns -1 unless it is the very instance already stored.
				return collection.IndexOf(value);
			}
			
			// Objects that are not ElrinexParameter are not added and -1 is returned instead of an
			// exception.
			return -1;
		}
		
		public ElrinexParameter Add(ElrinexParameter value)
		{
			if (this.IsReadOnly || this.IsFixedSize) throw new NotSupportedException();
			// A duplicate name leaves both stores unchanged, yet the object passed in is still
			// returned to the caller.
			if (!dictionary.ContainsKey(value.ParameterName))
			{
				dictionary.Add(value.ParameterName, value);
				collection.Add(value);
			}
			return value;
		}
		
		public ElrinexParameter Add(string parameterName, DbType dbType)
		{
			ElrinexParameter param = new ElrinexParameter();
			param.ParameterName = parameterName;
			param.DbType = dbType;
			return Add(param);
		}
		
		public ElrinexParameter Add(string parameterName, DbType dbType, int size)
		{
			ElrinexParameter param = Add(parameterName, dbType);
			param.Size = size;
			return param;
		}
		
		public ElrinexParameter Add(string parameterName, DbType dbType, int size, string sourceColumn) 
		{
			ElrinexParameter param = Add(parameterName, dbType, size);
			param.SourceColumn = sourceColumn;
			return param;
		}
		
		public override void AddRange(Array values) 
		{
			if (this.IsReadOnly || this.IsFixedSize) throw new NotSupportedException();
			if (values == null) return;
			
			foreach (object p in values) 
			{
				if (p is ElrinexParameter) 
				{
					ElrinexParameter param = p as ElrinexParameter;
					if (!dictionary.ContainsKey(param.ParameterName))
					{
						dictionary.Add(param.ParameterName, param);
						collection.Add(param);
					}
				}
			}
		}
		
		public void AddRange(ElrinexParameter[] values) 
		{
			AddRange((Array)values);
		}
		
		/// <summary>
		/// The parameter is created and stored first, and only then is Value assigned to it.
		/// </summary>
		public ElrinexParameter AddWithValue(string parameterName, DbType dbType, object value) 
		{
			ElrinexParameter param = Add(parameterName, dbType);
			param.Value = value;
			return param;
		}
		
		public override void Clear() 
		{
			collection.Clear();
			dictionary.Clear();
		}
		
		public override bool Contains(string value) 
		{
			return dictionary.ContainsKey(value);
		}
		
		public override bool Contains(object value) 
		{
			// Matches by object in the ordered list, whereas Contains(string) checks by name in
			// the dictionary.
			return collection.Contains(value);
		}
		
		public bool Contains(ElrinexParameter parameter) 
		{
			return Contains((object)parameter);
		}
		
		public override void CopyTo(Array array, int index) 
		{
			// The array must be an object[] because of this cast; index is the starting position
			// in that array.
			collection.CopyTo((object[])array, index);
		}
		
		public override IEnumerator GetEnumerator() 
		{
			return collection.GetEnumerator();
		}
		
		protected override DbParameter GetParameter(string parameterName) 
		{
			return GetElrinexParameter(parameterName);
		}
		
		private ElrinexParameter GetElrinexParameter(string parameterName) 
		{
			// Unlike the string indexer, an unknown name gives null here.
			if (dictionary.ContainsKey(parameterName))
			    return dictionary[parameterName];
			    
			return null;
		}
		
		protected override DbParameter GetParameter(int index) 
		{
			return GetElrinexParameter(index);
		}
		
		private ElrinexParameter GetElrinexParameter(int index) 
		{
			// An index at or past Count gives null instead of an exception.
			if (collection.Count > index)
			    return (ElrinexParameter)collection[index];
			
			return null;
		}

		public override int IndexOf(string parameterName) 
		{
			// Resolves the name to its object, then finds that object's position by scanning the
			// list.
			if (dictionary.ContainsKey(parameterName))
			    return IndexOf(dictionary[parameterName]);
			    
			return -1;
		}
		
		public override int IndexOf(object value) 
		{
			return collection.IndexOf(value);
		}
		
		public override void Insert(int index, object value) 
		{
			if (this.IsReadOnly || this.IsFixedSize) throw new NotSupportedException();
			// An index equal to Count is allowed and appends the value at the end.
			if (index < 0 || index > collection.Count) throw new ArgumentOutOfRangeException();
			// Duplicate names and non-ElrinexParameter values are silently dropped, after the range
			// checks have already passed.
			if (value == null) throw new NullReferenceException();
			
			if (value is ElrinexParameter) 
			{
				ElrinexParameter param = value as ElrinexParameter;
				if (!dictionary.ContainsKey(param.ParameterName))
				{
					dictionary.Add(param.ParameterName, param);
					collection.Insert(index, value);
				}
			}
		}
		
		public void Insert(int index, ElrinexParameter value) 
		{
			Insert(index, (object)value);
		}
		
		/// <summary>
		/// Null or empty names and absent keys are ignored, so a repeated call does nothing.
		/// </summary>
		private void RemoveFromDictioanry(string paramName)
		{
			if (!string.IsNullOrEmpty(paramName) &&
			    dictionary.ContainsKey(paramName))
			    dictionary.Remove(paramName);
		}
		
		private void RemoveFromCollection(object item)
		{
			if (item != null &&
			    collection.Contains(item))
			    collection.Remove(item);
		}
		
		/// <summary>
		/// The dictionary entry is removed under the parameter's current ParameterName.
		/// </summary>
		public override void Remove(object value) 
		{
			if (value != null &&
			    value is ElrinexParameter)
			{
				ElrinexParameter param = value as ElrinexParameter;
				
				RemoveFromDictioanry(param.ParameterName);
				RemoveFromCollection(param);
			}
		}
		
		public override void RemoveAt(string parameterName) 
		{
			if (Contains(parameterName))
			{
				// The object is fetched before its dictionary entry is removed, because removing
				// it from the list needs the object reference.
				ElrinexParameter item = GetElrinexParameter(parameterName);
				
				RemoveFromDictioanry(parameterName);
				RemoveFromCollection(item);
			}
		}
		
		public override void RemoveAt(int index) 
		{
			// Only indexes below Count act; larger ones leave the collection unchanged.
			if (Count > index)
			{
				ElrinexParameter item = GetElrinexParameter(index);
				
				RemoveFromDictioanry(item.ParameterName);
				RemoveFromCollection(item);
			}
		}
		
		protected override void SetParameter(string parameterName, DbParameter value) 
		{
			if (value is ElrinexParameter) 
			    SetElrinexParameter(parameterName, (ElrinexParameter)value);
		}
		
		private void SetElrinexParameter(string parameterName, ElrinexParameter value) 
		{
			if (String.IsNullOrEmpty(parameterName)) 
				return;
			
			value.ParameterName = parameterName;
			if (Contains(parameterName))
			{
				// В случае успешного выполнения Contains в dictionary
				// гарантированно должен находится параметр.
				ElrinexParameter param = dictionary[parameterName];
				
				// В случае успешного выполнения Contains в collection
				// гарантированно должен находится параметр.
				int index = collection.IndexOf(param);
				
				// Перезаписываем парамтер в коллекции (collection).
				collection[index] =	value;
				
				// Перезаписываем параметр в коллекции (dictionary).
				dictionary[parameterName] = value;
			}
			else Add(value);
		}
		
		protected override void SetParameter(int index, DbParameter value) 
		{
			if (value is ElrinexParameter) 
			    SetElrinexParameter(index, (ElrinexParameter)value);
		}
		
		private void SetElrinexParameter(int index, ElrinexParameter value) 
		{
			if (0 > index) return;
			
			// Если в списке параметров присутствует параметр найденный по индексу,
			// то его надо вначале удалить, а уж потом добавлять новый параметр
			// на этот индекс.
			if (index < collection.Count)
			{
				ElrinexParameter currentElrinexParam = (ElrinexParameter)collection[index];
				Remove(currentElrinexParam);
			}
			
			// Если параметр имеющий устанавливаемое имя присутствует в списке 
			// параметров, то его надо удалить перед добавлением нового.
			if (dictionary.ContainsKey(value.ParameterName))
			    RemoveAt(value.ParameterName);
			    
			// если индекс больше максимального, то
			// вставляемый параметр необходимо разместить в конце.
			if (index > collection.Count) index = collection.Count;
			
			// Добавляем в коллекции параметр и его имя.
			dictionary.Add(value.ParameterName, value);
			collection.Insert(index, value);
		}
		
		#endregion
		
		#endregion
	}
}
