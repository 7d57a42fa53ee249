using System;
using ELRINEX.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative {
	/// <summary> Фабрика объектов MySqlElrinexCommand. </summary>
	internal class MySqlElrinexCommandFactory : ElrinexCommandFactory {
		/// <summary> Провайдер. </summary>
		private MySqlNativeElrinexProvider provider;
		/// <summary> Соединение. </summary>
		private MySqlConnection connection;

		/// <summary> Конструктор. </summary>
		/// <param name="provider"> Провайдер. </param>
		/// <param name="connection"> Соединение. </param>
		public MySqlElrinexCommandFactory(MySqlNativeElrinexProvider provider, MySqlConnection connection) {
			// Both are required up front because every command implementation created later is
			// built from them.
			if (provider == null) { throw new ArgumentNullException("provider"); }
			if (connection == null) { throw new ArgumentNullException("connection"); }
			
			this.provider = provider;
			this.connection = connection;
		}

		/// <summary> Создает объект команды. </summary>
		/// <returns> Объект команды </returns>
		public override ElrinexCommand CreateCommand() {
			ElrinexCommand result = new ElrinexCommand();
			result.SetImplementator(CreateCommandImp());
			return result;
		}

		/// <summary> Создает объект имплементации команды. </summary>
		/// <returns> Объект имплементации команды. </returns>
		public override ElrinexCommandImp CreateCommandImp() {
			// Each implementation gets the provider's current type table, read at creation time.
			return new MySqlElrinexCommandImp(provider, connection, provider.DataTypes);
		}
	}
}
