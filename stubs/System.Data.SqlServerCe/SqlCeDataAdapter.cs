// Replaces SqlCeDataAdapter, SqlCeCommandBuilder and SqlCeProviderFactory of SQL Server Compact
// 3.5, on the ADO.NET base classes; the builder makes INSERT, UPDATE and DELETE from the key
// information of the SELECT.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter() { }
        public SqlCeDataAdapter(SqlCeCommand selectCommand) { SelectCommand = selectCommand; }
        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
        {
            SelectCommand = new SqlCeCommand(selectCommandText, selectConnection);
        }
        public SqlCeDataAdapter(string selectCommandText, string selectConnectionString)
            : this(selectCommandText, new SqlCeConnection(selectConnectionString)) { }

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }
        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }
        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }
        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        /// <summary>
        /// The update events use the general RowUpdatingEventArgs and RowUpdatedEventArgs through
        /// EventHandler, whereas the adapter of SQL Server Compact raises them through its own
        /// SqlCeRowUpdatingEventHandler and SqlCeRowUpdatedEventHandler delegates with SqlCe
        /// argument classes.
        /// </summary>
        public event EventHandler<RowUpdatingEventArgs> RowUpdating;
        public event EventHandler<RowUpdatedEventArgs> RowUpdated;

        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }

        protected override void OnRowUpdated(RowUpdatedEventArgs value)
        {
            RowUpdated?.Invoke(this, value);
        }
    }

    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            // rows are found by their key alone
            ConflictOption = ConflictOption.OverwriteChanges;
        }

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) : this()
        {
            DataAdapter = adapter;
        }

        public new SqlCeDataAdapter DataAdapter
        {
            get { return (SqlCeDataAdapter)base.DataAdapter; }
            set { base.DataAdapter = value; }
        }

        public new SqlCeCommand GetInsertCommand() { return (SqlCeCommand)base.GetInsertCommand(); }
        public new SqlCeCommand GetUpdateCommand() { return (SqlCeCommand)base.GetUpdateCommand(); }
        public new SqlCeCommand GetDeleteCommand() { return (SqlCeCommand)base.GetDeleteCommand(); }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            Type t = row["DataType"] as Type;
            if (t != null && SqlCeTypes.DbTypeOf(t) != DbType.Object)
                parameter.DbType = SqlCeTypes.DbTypeOf(t);
        }

        protected override string GetParameterName(int parameterOrdinal) { return "@p" + parameterOrdinal; }
        protected override string GetParameterName(string parameterName) { return "@" + parameterName; }
        protected override string GetParameterPlaceholder(int parameterOrdinal) { return "@p" + parameterOrdinal; }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            SqlCeDataAdapter a = (SqlCeDataAdapter)adapter;
            if (adapter == base.DataAdapter)
                a.RowUpdating -= Updating;
            else
                a.RowUpdating += Updating;
        }

        private void Updating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }

    public sealed class SqlCeProviderFactory : DbProviderFactory
    {
        public static readonly SqlCeProviderFactory Instance = new SqlCeProviderFactory();

        public SqlCeProviderFactory() { }

        public override DbConnection CreateConnection() { return new SqlCeConnection(); }
        public override DbCommand CreateCommand() { return new SqlCeCommand(); }
        public override DbParameter CreateParameter() { return new SqlCeParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new SqlCeDataAdapter(); }
        public override DbCommandBuilder CreateCommandBuilder() { return new SqlCeCommandBuilder(); }
    }
}
