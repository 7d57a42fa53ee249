/*
 * Runs a text query on the provider's command and gathers each result set, in order, into its own
 * DataTableEx inside a new DataSetEx. Failures while reading are not thrown. They are kept in
 * LastException, which each call clears first, and the data set keeps any tables added before the
 * failure. A null provider or a null or empty query returns an empty data set.
 */
using System;
using System.Data;

namespace ELRINEX
{
    public class SelectQueryExecuter
    {

        private IDbProvider provider;
        private Exception exception;

        public SelectQueryExecuter()
        {
            this.provider = null;
            this.exception = null;
        }

        public IDbProvider Provider
        {
            set { this.provider = value; }
            get { return this.provider; }
        }

        public Exception LastException
        {
            get { return this.exception; }
        }

        public DataSetEx Execute( string query )
        {
            DataSetEx ds = new DataSetEx();

            this.exception = null;

            if (this.provider != null && !String.IsNullOrEmpty(query))
            {
                // Creating and setting up the command happens outside the try, so errors at this
                // stage reach the caller instead of LastException.
                ElrinexCommand cmd = this.provider.CreateCommand();

                cmd.CommandText = query;
                cmd.CommandType = System.Data.CommandType.Text;

                try
                {
                    using (Common.ElrinexDataReader reader = cmd.ExecuteReader())
                    {
                        // A do-while reads the first result set before NextResultset is called,
                        // adding one table per pass until no result set remains.
                        do
                        {
                            DataTableEx table = new DataTableEx();
                            reader.FillTableData(table);
                            ds.Tables.Add(table);
                        }
                        while (reader.NextResultset());
                    }
                }
                catch (System.Exception e)
                {
                    this.exception = e;
                }
            }
            return ds;
        }

    }
}
