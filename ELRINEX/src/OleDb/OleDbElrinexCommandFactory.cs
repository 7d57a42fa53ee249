using System;
using System.Data.OleDb;
using ELRINEX.Common;

namespace ELRINEX.OleDb
{
	/// <summary>
	/// Класс, позволяющий создавать OLE DB реализации команд.
	/// </summary>
	internal class OleDbElrinexCommandFactory : ElrinexCommandFactory
	{	
		private CommonOleDbElrinexProvider provider;
		private OleDbConnection connection;

		/// <summary>
		/// Создает приемник фабрики команд по заранее заданным параметрам.
		/// </summary>
		/// <param name="provider">Провайдер.</param>
		/// <param name="connection">Соединение OLE DB.</param>
		public OleDbElrinexCommandFactory(CommonOleDbElrinexProvider provider, OleDbConnection connection)
		{
			if (provider==null) throw new ArgumentNullException("provider");
			if (connection==null) throw new ArgumentNullException("connection");
			
			this.provider = provider;
			this.connection = connection;
		}
		
		/// <summary>
		/// Создает экземпляр команды.
		/// </summary>
		public override ElrinexCommand CreateCommand()
		{
			ElrinexCommand returnValue = new ElrinexCommand();
			// The public command wraps a fresh OLE DB implementation for each call, so commands
			// never share an implementation.
			returnValue.SetImplementator(this.CreateCommandImp());
			
			return returnValue;
		}

		/// <summary>
		/// Создает COM-зависимую реализацию команды на основе OLE DB.
		/// </summary>
		public override ElrinexCommandImp CreateCommandImp()
		{
			return new OleDbElrinexCommandImp(this.provider, this.connection);
		}
		
	}
}
