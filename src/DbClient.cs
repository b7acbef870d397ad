/*
 * Reads and writes settings through ODBC. Most writes are not run at once: each builder method
 * returns a DbCommandValue holding SQL with positional "?" placeholders and its parameter array.
 * The caller collects these values and passes them to WriteToDb, which runs them on one connection
 * and logs each result through LogWriter. Read methods open their own short-lived connection.
 * GetRSSUserList, and WriteToDb through its progress updates, call back into the MainDialog
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Odbc;

namespace RSSSettings
{
    /// <summary>
    /// Holds one SQL statement waiting to run. PerUser and Remove only change the status text that
    /// WriteToDb logs; Key names the setting in the log.
    /// </summary>
    class DbCommandValue
    {
        private String _key;
        private String _SQLCommand;
        private bool _perUser;
        private bool _remove;
        /// <summary>
        /// Bound in array order to the "?" placeholders, because ODBC parameters are positional and
        /// not matched by name.
        /// </summary>
        private Object[] _parameters;

        public String Key
        {
            get { return _key; }
        }
        
        public String SQLCommand
        {
            get { return _SQLCommand; }
        }
        
        public bool PerUser
        {
            get { return _perUser; }
        }

        public bool Remove
        {
            get { return _remove; }
        }

        public Object[] Parameters
        {
            get { return _parameters; }
        }

        public DbCommandValue(String key, String command, bool perUser, bool remove = false)
        {
            _key = key;
            _SQLCommand = command;
            _perUser = perUser;
            _remove = remove;
            // An empty array rather than null, so AddParameters can loop over Parameters without a
            // null check.
            _parameters = new Object[0];
        }

        public DbCommandValue(String key, String command, bool perUser, bool remove, Object[] parameters)
            : this(key, command, perUser, remove)
        {
            // A null array is replaced with an empty one, so the no-null rule also holds for this
            // constructor.
            _parameters = parameters ?? new Object[0];
        }
    }

    class DbClient 
    {
        private String _connectionString;
        private DbProviderFactory _dbFactory;
        private MainDialog _parent;
        private LogWriter _logWriter;

        public DbClient(String ODBCConnectionString, MainDialog parent, LogWriter logWriter)
        {
            _connectionString = ODBCConnectionString;
            _dbFactory = OdbcFactory.Instance;
            _parent = parent;
            _logWriter  = logWriter;
        }

        /// <summary>
        /// Each value becomes an unnamed parameter, in array order. A null value is sent as an
        /// empty string, not as a database NULL.
        /// </summary>
        private static void AddParameters(DbCommand command, Object[] values)
        {
            foreach (Object value in values)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.Value = value ?? String.Empty;
                command.Parameters.Add(parameter);
            }
        }

        /// <summary>
        /// Opens a connection and runs a query on the Configuration table; the result is ignored.
        /// Only a DbException gives false, and any other exception reaches the caller.
        /// </summary>
        public bool ConnectionOK()
        {
            try
            {
                using (DbConnection connection = _dbFactory.CreateConnection())
                using (DbCommand command = _dbFactory.CreateCommand())
                {
                    connection.ConnectionString = _connectionString;
                    command.Connection = connection;
                    connection.Open();

                    command.CommandText="SELECT * FROM Configuration";
                    command.ExecuteScalar();
                }
            }
            catch (DbException)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns all User_Name values in reader order. On a DbException it tells the parent
        /// dialog to end with UnableToGetUserList and still returns the names read so far, which
        /// may be none.
        /// </summary>
        public List<String> GetRSSUserList()
        {
            List<String> users = new List<String>();

            try
            {
                using (DbConnection connection = _dbFactory.CreateConnection())
                using (DbCommand command = _dbFactory.CreateCommand())
                {
                    connection.ConnectionString = _connectionString; //set the connection string.
                    command.Connection = connection;       

                    connection.Open();                      // open the connection.

                    command.CommandText = "Select User_Name FROM GG_User_Codes;";
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            users.Add(reader.GetString(0));
                        }
                    }
                }
            }
            catch (DbException)
            {
                _parent.Invoke(new processEndDelegate(_parent.processEndMethod), ExitCodes.UnableToGetUserList);
            }

            return users;
        }

        /// <summary>
        /// Returns the first Global_Settings row for the key, as StringValue or as NumValue
        /// formatted as text. Returns an empty string when no row matches or a DbException occurs.
        /// The cast to long needs the driver to return NumValue as an Int64.
        /// </summary>
        public String SelectFromSettings(String key, bool isStringValue)
        {
            String result = String.Empty;

            try
            {
                using (DbConnection connection = _dbFactory.CreateConnection())
                using (DbCommand     command = _dbFactory.CreateCommand())
                {
                    connection.ConnectionString = _connectionString;
                    command.Connection          = connection;
                    connection.Open();

                    command.CommandText = "Select * FROM Global_Settings WHERE ParamName = ?;";
                    AddParameters(command, new Object[] { key });
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            if (isStringValue)
                            {
                                result = (String)reader["StringValue"];
                            }
                            else
                            {
                                result = ((long)reader["NumValue"]).ToString();
                            }
                        }
                    }
                }
            }
            catch (DbException) { }

            return result;
        }

        /// <summary>
        /// Only looks up whether the key exists to pick UPDATE or INSERT. Nothing is written here;
        /// the returned value must be passed to WriteToDb. Example: key "X", value "5", numeric,
        /// row present gives "UPDATE Global_Settings SET NumValue = '5' WHERE ParamName = ?" with
        /// parameters { "X" }. A non-numeric value makes long.Parse throw a FormatException, which
        /// is not caught.
        /// </summary>
        public bool AddOrChangeGlobalValue(String key, String value, bool isStringValue, out DbCommandValue dbCommandValue)
        {
            String command = "";
            Object[] parameters = new Object[0];

            try
            {
                using (DbConnection connection = _dbFactory.CreateConnection())
                using (DbCommand dbCommand = _dbFactory.CreateCommand())
                {
                    connection.ConnectionString = _connectionString;
                    dbCommand.Connection = connection;
                    connection.Open();

                    dbCommand.CommandText = "Select ParamName FROM Global_Settings WHERE ParamName = ?;";
                    AddParameters(dbCommand, new Object[] { key });
                    using (DbDataReader reader = dbCommand.ExecuteReader())
                    {
                        // Key exists
                        if (reader.Read())
                        {
                            // Numeric values are put into the SQL text after long.Parse, so only
                            // the key (and, for strings, the value) is bound. The parameter order
                            // follows the placeholder order, value before key.
                            if (isStringValue)  { command = "UPDATE Global_Settings SET StringValue = ? WHERE ParamName = ?"; parameters = new Object[] { value, key }; }
                            else                { command = "UPDATE Global_Settings SET NumValue = '" + (long.Parse(value)) + "' WHERE ParamName = ?"; parameters = new Object[] { key }; }
                        }
                        // Key not exists
                        else
                        {
                            if (isStringValue)  { command = "INSERT INTO Global_Settings (ParamName, StringValue) VALUES (?, ?)"; parameters = new Object[] { key, value }; }
                            else                { command = "INSERT INTO Global_Settings (ParamName, NumValue) VALUES (?, '" + (long.Parse(value)) + "')"; parameters = new Object[] { key }; }
                        }
                    }
                }
            }
            catch (DbException)
            {
                // On a database error the out value is null and false is returned; callers must
                // check the result before using it.
                dbCommandValue = null;
                return false;
            }

            dbCommandValue = new DbCommandValue(key, command, false, false, parameters);
            return true;
        }

        /// <summary>
        /// Always builds an INSERT without checking whether the key exists. The numeric literal is
        /// not quoted here, unlike in AddOrChangeGlobalValue.
        /// </summary>
        public DbCommandValue CreateGlobalValue(String key, String value, bool isStringValue)
        {
            String command;
            Object[] parameters;
            if (isStringValue) { command = "INSERT INTO Global_Settings (ParamName, StringValue) VALUES (?, ?)"; parameters = new Object[] { key, value }; }
            else               { command = "INSERT INTO Global_Settings (ParamName, NumValue) VALUES (?, " + (long.Parse(value)) + ")"; parameters = new Object[] { key }; }
            return new DbCommandValue(key, command, false, false, parameters);
        }

        /// <summary>
        /// The Remove flag makes WriteToDb log "Deleted" or "Not present" based on the affected row
        /// count.
        /// </summary>
        public DbCommandValue RemoveGlobalValue(String key)
        {
            String command = "DELETE FROM Global_Settings WHERE ParamName=?";
            return new DbCommandValue(key, command, false, true, new Object[] { key });
        }

        /// <summary>
        /// Builds an INSERT for one user's value. PerUser is set so the log adds "(per user)".
        /// Parameters go in the order user, key, value to match the column list.
        /// </summary>
        public DbCommandValue CreatePerUserValue(String key, String value, bool isStringValue, String user)
        {
            String command;
            Object[] parameters;

            if (isStringValue)  { command = "INSERT INTO GG_User_Params (User_Name, ParamName, StringValue) VALUES (?, ?, ?)"; parameters = new Object[] { user, key, value }; }
            else                { command = "INSERT INTO GG_User_Params (User_Name, ParamName, NumValue) VALUES (?, ?, " + (long.Parse(value)) + ")"; parameters = new Object[] { user, key }; }

            return new DbCommandValue(key, command, true, false, parameters);
        }

        /// <summary>
        /// Runs every command on one shared connection with no transaction: one failed statement is
        /// logged and the rest still run, and each one advances the progress bar by 1 whether it
        /// succeeded or not. Returns false, with nothing run, when the connection cannot be opened.
        /// </summary>
        public bool WriteToDb(List<DbCommandValue> commands)
        {
            try
            {
                using (DbConnection connection = _dbFactory.CreateConnection())
                {
                    connection.ConnectionString = _connectionString;
                    connection.Open();

                    foreach (DbCommandValue value in commands)
                    {
                        try
                        {
                            using (DbCommand command = _dbFactory.CreateCommand())
                            {
                                command.Connection = connection;
                                command.CommandText = value.SQLCommand;
                                // Fresh parameters are built for each command, so no binding
                                // carries over from one statement to the next.
                                AddParameters(command, value.Parameters);

                                int rowsAffected = command.ExecuteNonQuery();
                                if (value.Remove)
                                {
                                    // Zero rows means the DELETE matched no ParamName. This still
                                    // counts as a handled outcome, not an error.
                                    if (rowsAffected != 0)
                                    {
                                        _logWriter.SaveSettingStatus(value.Key, true, "Deleted");
                                    }
                                    else
                                    {
                                        _logWriter.SaveSettingStatus(value.Key, true, "Not present - unable to delete");
                                    }
                                }
                                else
                                { 
                                    _logWriter.SaveSettingStatus(value.Key, true, "Saved" + ((value.PerUser) ? " (per user)" : ""));
                                }
                            }
                        }
                        catch (DbException) 
                        { 
                            _logWriter.SaveSettingStatus(value.Key, true, "Unable to add key to database" + ((value.PerUser) ? " (per user)" : ""));
                        }
                        finally { _parent.Invoke(new updatePrograssBarDelegate(_parent.progressBarUpdate), 1); }
                    }
                }                    
            }
            catch (DbException) { return false; }

            return true;
        }

    }
}
