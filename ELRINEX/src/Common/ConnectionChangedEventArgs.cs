using System;

namespace ELRINEX.Common
{
	/// <summary>
	/// Класс, для передачи аргументов в событие, сообщающее об изменении состояния подключения.
	/// </summary>
	public class
		ConnectionChangedEventArgs :
		System.EventArgs
	{
		#region Поля

		/// <summary>
		/// Both names are read-only, so handlers see the values exactly as given; either may be
		/// null.
		/// </summary>
		private readonly string _oldName;
		private readonly string _newName;

		#endregion
		#region Конструкторы

		/// <summary>
		/// Создает экземпляр класса <see cref="ConnectionChangedEventArgs"/>.
		/// </summary>
		/// <param name="oldName">Имя подключения до изменения.</param>
		/// <param name="newName">Имя подключения после изменения.</param>
		public
			ConnectionChangedEventArgs(string oldName, string newName)
		{
			_oldName = oldName;
			_newName = newName;
		}

		#endregion
		#region Свойства

		/// <summary>
		/// Имя подключения до изменения.
		/// </summary>
		public string OldName
		{
			get { return _oldName; }
		}

		/// <summary>
		/// Имя подключения после изменения.
		/// </summary>
		public string NewName
		{
			get { return _newName; }
		}
		#endregion
	}
}
