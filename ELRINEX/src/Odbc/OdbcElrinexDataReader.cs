using System;
using System.Data;
using System.Data.Odbc;
using System.Data.Common;
using ELRINEX.Common;
using ELRINEX.Common.Metadata;
using ELRINEX.Odbc.Metadata;


namespace ELRINEX.Odbc {
	/// <summary>
	/// ODBC implementation of ElrinexDataReader.
	/// </summary>
	internal  class OdbcElrinexDataReader : ElrinexDataReader {

		#region Фелды

		private DataTable dataTypes;

		private ParseColumnsStrategy columnParser;

		private OdbcConnection connection;
		/// <summary>
		/// Соединение с БД, используемое ридером. Если для ридера было создано собственное подключение,
		/// то оно хранится здесь.
		/// </summary>
		public OdbcConnection Connection {
			get {
				return connection;
			}
			set {
				connection = value;
			}
		}

		private bool instantConnect;
		/// <summary>
		/// Установлен ли у ридера собственное соединение.
		/// </summary>
		public bool InstantConnect {
			get {
				return instantConnect;
			}
			set {
				instantConnect = value;
			}
		}

		private OdbcDataReader wrappedReader;
		/// <summary>
		/// Экземпляр ридера обертки.
		/// </summary>
		public OdbcDataReader WrappedReader {
			get {
				return wrappedReader;
			}
		}

		private OdbcElrinexProvider provider;
		/// <summary>
		/// Поставщик, с помощью которого была создана данная команда.
		/// </summary>
		public OdbcElrinexProvider Provider {
			get {
				return provider;
			}
		}
		#endregion

		#region Конструкторы
		/// <summary>
		/// Инициализирует экземпляр ридера с указанным поставщиком, ридером обертки и описанием типов данных.
		/// </summary>
		/// <param name="provider">Поставщик команды.</param>
		/// <param name="dataTypes">Описание типов данных ADO .NET провайдера.</param>
		/// <param name="wrappedReader">Используемый ридер обертка для получения данных из БД.</param>
		/// <exception cref="System.ArgumentNullException">Один из аргументов <b>null</b>.</exception>
		public OdbcElrinexDataReader(OdbcElrinexProvider provider, OdbcDataReader wrappedReader, DataTable dataTypes) {
			// A null argument fails here with an unnamed ArgumentNullException, so the reader
			// never holds a null provider, wrapped reader or type table.
			if (provider == null) {
				throw new ArgumentNullException();
			}
			if (wrappedReader == null) {
				throw new ArgumentNullException();
			}
			if (dataTypes == null) {
				throw new ArgumentNullException();
			}
			this.provider = provider;
			this.wrappedReader = wrappedReader;
			this.dataTypes = dataTypes;
		}
		#endregion

		#region Методы базового класса
		// Свойство.
		//
		protected override DbDataReader InternalDbDataReader {
			get {
				return wrappedReader;
			}
		}

		// Метод.
		//
		public override DataTableEx GetSchemaTable() {
			try {
				// The parser is rebuilt on every call, so a change of provider driver between
				// calls is picked up.
				InitializeParser();
				DataTable columns = wrappedReader.GetSchemaTable();
				return ParseColumns(columns);
			} catch(ArgumentException ex) {
				Logger.WriteError(0, ex);
				return  DataTablesTemplates.CreateColumns();
			}
		}

		/// <summary>
		/// Returns an empty columns table when no parser has been set up, so callers always get a
		/// table with the standard layout.
		/// </summary>
		private DataTableEx ParseColumns(DataTable columns) {
			if(columnParser != null) {
				return columnParser.ParseColumns(columns);
			}
			return DataTablesTemplates.CreateColumns();
		}

		// Метод.
		//
		/// <summary>
		/// Закрывает ридер.
		/// </summary>
		public override void Close() {
			// The base class closes the wrapped reader first; only after that is the private
			// connection closed.
			base.Close();

			// Если у классса было свое соединение, его нужно закрыть, а у провайдера освободить занятость.
			//
			if( instantConnect && connection != null ) {
				connection.Close();
				provider.CnBusy = false;
				// Чтобы не вызвать освобождение занятости провайдера при повторном обращении.
				//
				connection = null;
			}
		}

		// Метод.
		//
		/// <summary>
		/// Освобождает занятые ресурсы.
		/// </summary>
		/// <remarks>
		/// Освобождает собственное соединение и ресурсы обернутого провайдера.
		/// </remarks>
		public override void Dispose() {
			// Освобождаем соединение и освобождение займанности провайдера.
			//
			if( instantConnect && connection != null ) {
				// Dispose repeats the Close logic without calling base.Close, so the wrapped
				// reader is released only through its own Dispose.
				connection.Close();
				provider.CnBusy = false;
				// Чтобы не вызвать освобождение займанности провайдера при повторном обращении.
				//
				connection = null;
			}
			// Удаляем ридер обертку.
			//
			wrappedReader.Dispose();
		}


		//
		public void InitializeParser() {
			DataTypesStrategy dataTypesStrategy;
			// provider.DatabaseType is read before the null check on provider below, so that check
			// never guards anything here.
			DatabaseType dbType = provider.DatabaseType;
			if(dbType == DatabaseType.MYSQL) {
				// The older MySQL ODBC driver, identified by its file name, reports types
				// differently and needs its own type parser.
				if(provider != null && "myodbc3.dll".Equals(provider.Driver)) {
					dataTypesStrategy = new MySql3OdbcDataReaderTypeParser(dataTypes);
				} else {
					dataTypesStrategy = new MySqlOdbcDataReaderTypeParser(dataTypes);
				}
			} else {
				dataTypesStrategy = new OdbcDataReaderTypesStrategy(dataTypes);
			}
			columnParser = new ParseDataReaderColumnsStrategy(dataTypesStrategy);
		}

		// Метод.
		//
		public override void FillTableData(DataTableEx table) {
			if(table == null) {
				throw new ArgumentNullException();
			}
			// An empty table gets its schema from this reader first; a table that already has
			// columns is filled by position as is.
			if(table.Columns.Count == 0) {
				this.FillTableSchema(table);
			}
			
			while(wrappedReader.Read()) {
				DataRowEx nrow = table.NewRow();
				for(int i = 0; i < table.Columns.Count; ++i) {
					// Columns beyond the reader's FieldCount are left unset instead of throwing.
					if(wrappedReader.FieldCount > i) {
						object val = wrappedReader.GetValue(i);
						// A value is stored only when its runtime type matches the column's native
						// type exactly; anything else, including DBNull, leaves the cell at its
						// default.
						if(table.Columns[i].NativeType.Equals(val.GetType())) {
							nrow[i] = val;
						}
					}
				}
				table.Rows.Add(nrow);
			}
		}

		// Метод.
		//
		public override void FillTableData(DataTableEx table, int rows) {
			if(table == null) {
				throw new ArgumentNullException();
			}
			bool addSchema = table.Columns.Count == 0;
			if (addSchema) {
				this.FillTableSchema(table);
			}
			
			// rows caps how many records are read; zero or a negative value reads nothing, and the
			// loop stops early when the reader runs out.
			for (int i = 0; i < rows && wrappedReader.Read(); ++i) {
				DataRowEx nrow = table.NewRow();
				for(int j = 0; j < table.Columns.Count; ++j) {
					if(wrappedReader.FieldCount > j) {
						object val = wrappedReader.GetValue(j);
						if(table.Columns[j].NativeType.Equals(val.GetType())) {
							nrow[j] = val;
						}
					}
				}
				table.Rows.Add(nrow);
			}
		}

        // Метод.
        //
        public override void FillTableDataReduced(DataTableEx table, int maxSize) {
            if (table == null) {
                throw new ArgumentNullException();
            }
            if (table.Columns.Count == 0) {
                this.FillTableSchema(table);
            }

            // maxSize is not used here, so this overload reads every remaining row just like
            // FillTableData.
            while (wrappedReader.Read()) {
                DataRowEx nrow = table.NewRow();
                for (int i = 0; i < table.Columns.Count; ++i) {
                    if (wrappedReader.FieldCount > i) {
                        object val = wrappedReader.GetValue(i);
                        if (table.Columns[i].NativeType.Equals(val.GetType())) {
                            nrow[i] = val;
                        }
                    }
                }
                table.Rows.Add(nrow);
            }
        }

        // Метод.
        //
        public override void FillTableDataReduced(DataTableEx table, int maxSize, int rows) {
            if (table == null) {
                throw new ArgumentNullException();
            }
            bool addSchema = table.Columns.Count == 0;
            if (addSchema) {
                this.FillTableSchema(table);
            }

            // maxSize is ignored; only rows limits the count, as in FillTableData(table, rows).
            for (int i = 0; i < rows && wrappedReader.Read(); ++i) {
                DataRowEx nrow = table.NewRow();
                for (int j = 0; j < table.Columns.Count; ++j) {
                    if (wrappedReader.FieldCount > j) {
                        object val = wrappedReader.GetValue(j);
                        if (table.Columns[j].NativeType.Equals(val.GetType())) {
                            nrow[j] = val;
                        }
                    }
                }
                table.Rows.Add(nrow);
            }
        }
        #endregion
    }
}
