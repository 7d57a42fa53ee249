using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.ComponentModel;

using ELRINEX.Common;
using MySql.Data.MySqlClient;

namespace ELRINEX.MySqlNative
{
    /// <summary>
    /// Implementa a interface <see cref="ElrinexCommandImp"/> para uma conexão usando o
    /// provedor MySql .Net puro.
    /// </summary>
    /// <example>
    ///		<code lang="C#">
    ///     // monta uma conexão mysql que será usada pelo provider
    ///     string connString = @"Server=localhost;Database=test;
    ///         Uid=root";
    ///     MySqlConnection mysqlConn = new MySqlConnection(connString);
    ///     mysqlConn.Open();
    ///     
    ///     // cria o provider usando uma conexão já aberta
    ///     ElrinexProvider provider = ElrinexProviders.MySqlProvider(mysqlConn);
    ///     
    ///     // obtem a interface de comando
    ///     ElrinexCommand command = provider.CreateCommand();
    ///     
    ///     // não vamos preparar a execução do comando neste caso
    ///     command.CommandText = "select user, host from user where user = 'root';";
    ///     
    ///     // executa o comando e obtem o resultado
    ///     ElrinexDataReader reader = command.ExecuteReader();
    ///     
    ///     // posiciona no primeiro registro do resultado (root)
    ///     reader.Read();
    ///     
    ///     // exibe o valor das colunas un deste registro
    ///     Console.WriteLine("user @ host: {0} @ {1}",
    ///         reader["user"].ToString(), reader["host"].ToString());
    ///     
    ///     </code>
    /// </example>
    internal class MySqlElrinexCommandImp : ElrinexCommandImp
    {
        /// <summary>
        /// Guarda a instância do comando mysql
        /// </summary>
        private MySqlCommand command;

        /// <summary>
        /// guarda a instancia de conexão
        /// </summary>
        private MySqlConnection connection;

        /// <summary>
        /// guarda o provider que criou este comando para a interface <see cref="ElrinexCommand"/>.
        /// </summary>
        private CommonElrinexProvider provider;

        /// <summary>
        /// Instancia de DataTable que será usada pelo leitor de dados.
        /// Esta tabela servirá para a leitura de metadados para determinação dos tipos do dotnet
        /// correspondentes aos tipos MySql nativos.
        /// </summary>
        private DataTableEx typeDictionary;

        /// <summary>
        /// Armazena o SQL que será enviado ao servidor 
        /// </summary>
        private string sql;


        /// <summary>
        /// Determina se o mysql preparou os parametros para execução
        /// </summary>
        private bool prepared = false;

        /// <summary>
        /// armazena se este iten deve aparecer no componente visual
        /// </summary>
        private bool designTimeVisible;


        /// <summary>
        /// Armazena a collection de parametros que será passada para o mysql
        /// </summary>
        private ElrinexParameterCollection parameters = new ElrinexParameterCollection();

        /// <summary>
        /// Construtor, cria o comando mysql a partir da conexão informada.
        /// </summary>
        public MySqlElrinexCommandImp(CommonElrinexProvider provider, MySqlConnection connection, DataTableEx typeDictionary)
        {
            // The provider is later cast to MySqlNativeElrinexProvider by ExecuteReader, so a
            // CommonElrinexProvider of another kind passes this check but fails there with an
            // InvalidCastException.
            if (provider == null)
            {
                throw new ArgumentNullException();
            }

            if (connection == null)
            {
                throw new ArgumentNullException();
            }

            if (typeDictionary == null)
            {
                throw new ArgumentNullException("typeDictionary");
            }

            // The MySqlCommand is bound to the connection passed in; the DbConnection setter is
            // the only other place that rebinds it.
            command = connection.CreateCommand();
            this.connection = connection;
            this.provider = provider;
            this.typeDictionary = typeDictionary;
        }

        #region ILLDLCommandImp Members

        /// <summary>
        /// Retorna o provedor que esta conexão utiliza, inicialmente
        /// não é possível trocar o provider de uma conexão, no futuro
        /// isto pode ser alterado para permitir alterações no provider utilizado.
        /// </summary>
        public override ElrinexProvider Provider
        {
            get
            {
                return provider;
            }
            // A value that is not a CommonElrinexProvider, null included, is ignored without error
            // and the current provider stays.
            set
            {
                if (value is CommonElrinexProvider)
                {
                    this.provider = value as CommonElrinexProvider;
                }
            }
        }


        /// <summary>
        /// Executa o comando preparado e retorna um <see cref="ElrinexDataReader"/> para acesso aos resultados.
        /// </summary>
        /// <returns>Retorna o reader com os resultados</returns>
        public override ElrinexDataReader ExecuteReader()
        {
            // prepara o sql 
            command.CommandText = sql;

            // prepara os parametros
            PrepareParameters();
            // Prepare runs on every call of this overload, while the CommandBehavior overload and
            // the other Execute methods never call it.
            command.Prepare();

            // executa
            MySqlDataReader reader = command.ExecuteReader();

            // cria o wrapper
            return new MySqlElrinexDataReader(reader, (MySqlNativeElrinexProvider)provider, typeDictionary);
        }

        /// <summary>
        /// Executa o comando preparado e retorna um <see cref="ElrinexDataReader"/> para acesso aos resultados.
        /// </summary>
        /// <param name="behavior">Comportamento opcional, não é repassado ao mysql.</param>
        /// <returns>Retorna o reader com os resultados</returns>
        public override ElrinexDataReader ExecuteReader(CommandBehavior behavior)
        {
            // The behavior argument is not forwarded, so the MySQL reader always runs with the
            // default behavior.
            command.CommandText = sql;
            PrepareParameters();
            MySqlDataReader reader = command.ExecuteReader();
            return new MySqlElrinexDataReader(reader, (MySqlNativeElrinexProvider)provider, typeDictionary);
        }

        /// <summary>
        /// Executa o comando no servidor require que seja informado o SQL e também que seja aberto 
        /// usando <see cref="ElrinexConnection.Open"/>.
        /// </summary>
        /// <returns></returns>
        public override int ExecuteNonQuery()
        {
            // CommandText is copied from the sql field before every execution, prepared or not,
            // because PrepareParameters rewrites command.CommandText with ?name markers, and the
            // stored SQL must keep its {name} placeholders.
            command.CommandText = this.sql;
            PrepareParameters();
            return command.ExecuteNonQuery();
        }


        /// <summary>
        /// Efetua o cancelamento da execução deste comando
        /// </summary>
        public override void Cancel()
        {
            command.Cancel();
        }

        /// <summary>
        /// Esta funçãpo não deve ser usada para provedores mysql
        /// </summary>
        protected override DbParameter CreateDbParameter()
        {
            // Parameters go through the ElrinexParameterCollection returned by Parameters, not
            // through the DbCommand parameter API.
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Esta propriedade não deve ser utilizada por provedores mysql
        /// </summary>
        protected override DbParameterCollection DbParameterCollection
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Obtem ou define a instrução SQL a ser executada so sevidor
        /// </summary>
        public override string CommandText
        {
            get{
                return this.sql;
            }
            set{
                this.sql = value;
            }
        }

        /// <summary>
        /// Retorna ou define o tempo de espera máximo para execução
        /// </summary>
        public override int CommandTimeout
        {
            get
            {
                return command.CommandTimeout;
            }
            set
            {
                command.CommandTimeout = value;
            }
        }

        /// <summary>
        /// Retorna ou define o tipo de comando a ser executado
        /// </summary>
        public override CommandType CommandType
        {
            get
            {
                return command.CommandType;
            }
            set
            {
                command.CommandType = value;
            }
        }

        /// <summary>
        /// Retorna ou define a conexão que este comando irá utilizar
        /// isto não é aconselhável, sendo recomendável utilizar apenas a 
        /// conexão criadora deste comando.
        /// </summary>
        protected override DbConnection DbConnection
        {
            get
            {
                return this.connection;
            }
            set
            {
                // Any value that is not a MySqlConnection, null included, is ignored. When one is
                // accepted, the field and the inner command are updated together so they point at
                // the same connection.
                if (value is MySqlConnection)
                {
                    this.connection = value as MySqlConnection;
                    this.command.Connection = value as MySqlConnection;
                }
            }
        }

        /// <summary>
        /// Retorna ou define a transação utilizada por este comando
        /// </summary>
        protected override DbTransaction DbTransaction
        {
            get
            {
                return command.Transaction;
            }
            set
            {
                // A transaction from another provider, or null, is ignored, so this setter cannot
                // clear a transaction that is already set.
                if (value is MySqlTransaction)
                {
                    command.Transaction = value as MySqlTransaction;
                }
            }
        }

        /// <summary>
        /// Obtem ou define informação sobre a visibilidade deste componente
        /// em uma ferramenta visual caso seu palpite de comandos produzidos pela interface
        /// não esteja agradando :)
        /// </summary>
        public override bool DesignTimeVisible
        {
            get
            {
                return designTimeVisible;
            }
            set
            {
                designTimeVisible = value;
            }
        }

        /// <summary>
        /// deverá retornar o leitor de dados deste comando mas isto não será usado pois substituimos
        /// o método mais amigável <see cref="ExecuteReader"/>
        /// </summary>
        protected override System.Data.Common.DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            // Callers are expected to use the ExecuteReader overloads, which return an
            // ElrinexDataReader wrapper instead of a DbDataReader.
            throw new InvalidOperationException();
        }


        /// <summary>
        /// executa o comando no servidor de forma escalar (apenas para consultas) e retorna
        /// o primeiro registro e coluna do resultado
        /// </summary>
        public override object ExecuteScalar()
        {
            command.CommandText = sql;
            PrepareParameters();
            return command.ExecuteScalar();
        }

        /// <summary>
        /// Este método força a preparação da execução do comando na conexão atual
        /// isto evitará que multiplas chamadas de execução sejam efetuadas com os mesmos
        /// parametros.
        /// </summary>
        public override void Prepare()
        {
            command.CommandText = sql;

            // prepara os parametros 
            PrepareParameters();

            // depois faz o prepare 
            command.Prepare();

            // Each execution still copies the text and the parameter values again, so values
            // changed after this call are used.
            prepared = true;
        }

        /// <summary>
        /// prepara os parametros para execução do comando <see cref="Prepare"/>.
        /// </summary>
        private void PrepareParameters()
        {

            // The TableDirect case falls through into StoredProcedure, so both copy every
            // parameter without scanning for {name} placeholders.
            switch (this.CommandType)
            {
                case CommandType.TableDirect:
                    // podemos hackear o uso de tabelas para criar selects   
                case CommandType.StoredProcedure:
                    // Each call clears the old MySqlParameter objects before adding new ones.
                    PrepareParameterForDirectTable();
                    break;

                case CommandType.Text:
                    PrepareParametersForSQL();
                    break;
            }
        }

        /// <summary>
        /// prepara os parametros para visualização de tabelas e afins
        /// </summary>
        private void PrepareParameterForDirectTable()
        {
            string commandText = command.CommandText;
            command.Parameters.Clear();
            foreach (ElrinexParameter p in Parameters)
            {
                MySqlParameter parameter = new MySqlParameter();
                parameter.DbType = p.DbType;
                parameter.Direction = p.Direction;
                parameter.IsNullable = p.IsNullable;
                parameter.ParameterName = p.ParameterName;
                parameter.Size = p.Size;
                parameter.Value = p.Value;
                command.Parameters.Add(parameter);

                // This branch is only reached for TableDirect and StoredProcedure, so this
                // condition is never true and the text is never rewritten here.
                if (CommandType == CommandType.Text)
                {
                    commandText = commandText.Replace("{" + p.ParameterName + "}", "?" + p.ParameterName);
                }
            }

            command.CommandText = commandText;

        }


        /// <summary>
        /// prepara os parametros para um SQL de criação de select (para SQL)
        /// </summary>
        private void PrepareParametersForSQL()
        {
            // povoa os parametros em ordem de acordo com a string de conexão
            Dictionary<int, ElrinexParameter> dictionaryParams = new Dictionary<int, ElrinexParameter>();
            List<int> indexes = new List<int>();
            string paramWithBraces;
            foreach (ElrinexParameter p in Parameters)
            {
                paramWithBraces = "{" + p.ParameterName + "}";
                // Only the first occurrence decides the order, but the Replace call further down
                // rewrites every occurrence of the placeholder.
                int index = CommandText.IndexOf(paramWithBraces);
                // A parameter whose placeholder is missing from the text is skipped. If two
                // parameters start at the same offset, only the first one found is kept.
                if (index > -1 && !dictionaryParams.ContainsKey(index))
                {
                    dictionaryParams.Add(index, p);
                    indexes.Add(index);
                }
            }

            // ordena os índices por ordem crescente
            indexes.Sort();

            // dentro destes índices, substitui os parametros
            {
                String commandText = CommandText;
                // Parameters are cleared first so that running the same command again does not
                // duplicate them.
                command.Parameters.Clear();

                foreach (int index in indexes)
                {
                    ElrinexParameter p = dictionaryParams[index];
                    paramWithBraces = "{" + p.ParameterName + "}";

                    // substitui o parametro por um marcador vinculado ao seu valor
                    commandText = commandText.Replace(paramWithBraces, "?" + p.ParameterName);
                    // A null value becomes DBNull.Value, so MySQL receives SQL NULL instead of a
                    // missing parameter.
                    command.Parameters.AddWithValue("?" + p.ParameterName, p.Value ?? DBNull.Value);
                }

                command.CommandText = commandText;
            }
        }

        #endregion


        /// <summary>
        /// Obtem ou define a fonte de informação para atualização do registro no 
        /// cliente
        /// </summary>
        public override UpdateRowSource UpdatedRowSource
        {
            get
            {
                return command.UpdatedRowSource;
            }
            set
            {
                command.UpdatedRowSource = value;
            }
        }



        /// <summary>
        /// IDisposable members
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The base class is disposed before the MySqlCommand, and the command is disposed even
            // when disposing is false.
            base.Dispose(disposing);
            command.Dispose();
        }


        /// <summary>
        /// Retorna o comando mysql embebido nesta classe
        /// </summary>
        public override DbCommand Command
        {
            get { return command; }
        }


        /// <summary>
        /// Retorna a coleção de parametros deste comando
        /// </summary>
        public override ElrinexParameterCollection Parameters
        {
            get { return parameters; }
        }

    }
}
