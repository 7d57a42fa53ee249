namespace ELRINEX.Common {
	
	/// <summary> Фабрика команд. </summary>
	internal abstract class ElrinexCommandFactory {
		/// <summary> Создает объект команды. </summary>
		/// <returns> Объект команды </returns>
		public abstract ElrinexCommand CreateCommand();

		/// <summary> Создает объект имплементации команды. </summary>
		/// <returns> Объект имплементации команды. </returns>
		public abstract ElrinexCommandImp CreateCommandImp();
	}
}
