/*
 * Keeps the program's local SQLite store: one file holding five tables of TEXT columns for the
 * user, subjects, videos, files and viewing history. Create_Database_File must run before the
 * other calls, since they expect the tables to exist; it makes the folder and file when missing
 * and then issues create-if-not-exists for each schema in DatabaseTables. Each insert, update and
 * read method opens its own connection from the shared connectionString, runs one statement and
 * closes it, so no connection or transaction spans two calls. Inserts bind every value as a named
 * parameter, Update methods build a SET list from a column-to-value dictionary, and reads hand
 * back strings with NULL turned into an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.SQLite;

namespace MelleTia
{
    public static class LocalDatabase
    {
        /// <summary>
        /// Public and writable, but connectionString below copies it once when the class
        /// initializes, since static initializers run in textual order; assigning a new path later
        /// moves Database_File_Exist and CreateFile to the new path while every connection still
        /// opens the old one.
        /// </summary>
        public static string DatabaseFilePath = $@"{App.Local_Application_Path}\MELLETIA.db";
        /// <summary>
        /// Version = 3 asks System.Data.SQLite for SQLite format 3; every method opens a fresh
        /// connection from this string.
        /// </summary>
        static string connectionString = $"Data Source = {DatabaseFilePath}; Version = 3;";

        #region Database Tables Structure
        /// <summary>
        /// Describes one table schema for Create_Tables: its name and a map from column name to SQL
        /// type.
        /// </summary>
        public class Table
        {
            public string Table_Name { get; set; }
            /// <summary>
            /// Key is the column name, value the type text written after it; each pair becomes one
            /// column definition.
            /// </summary>
            public Dictionary<string, string> Attribute { get; set; }
        }
        /// <summary>
        /// Schema list that Create_Tables walks in list order; every column is TEXT and no primary
        /// key or unique constraint is declared, so tables made from it accept repeated ids. Adding
        /// a column here reaches only newly created tables, because create if not exists leaves an
        /// existing table unchanged.
        /// </summary>
        static List<Table> DatabaseTables = new List<Table>
        {
            new Table
            {
                // The column names in these dictionaries must match the literal names in the
                // INSERT statements and any keys passed to the Update and Get methods.
                Table_Name = "userOnly",
                Attribute = new Dictionary<string, string>()
                {
                    {"UserName","TEXT"},
                    {"user_mobile","TEXT"},
                    {"password","TEXT"},
                    {"activation_key","TEXT"},
                    {"JWT","TEXT"},
                    {"id","TEXT"},
                    {"user_data","TEXT"}
                }
            },
            new Table
            {
                Table_Name = "subjects",
                Attribute = new Dictionary<string, string>()
                {
                    {"id","TEXT"},
                    {"title","TEXT"},
                    {"activate","TEXT"},
                    {"subject_image_icon","TEXT"},
                    {"description","TEXT"},
                    {"stream_name","TEXT"},
                    {"stream_id","TEXT"}
                }
            },
            new Table
            {
                Table_Name = "videos",
                Attribute = new Dictionary<string, string>()
                {
                    {"id","TEXT"},
                    {"subject_id","TEXT"},
                    {"thumbnail_url","TEXT"},
                    {"title","TEXT"},
                    {"file_unique_id","TEXT"},
                    {"local_file_url","TEXT"},
                    {"video_time","TEXT"},
                    {"description","TEXT"},
                    {"file_type","TEXT"},
                    {"video_type","TEXT"},
                    {"playtime","TEXT"},
                    {"remaining_time","TEXT"},
                }
            },
            new Table
            {
                Table_Name = "files",
                Attribute = new Dictionary<string, string>()
                {
                    {"id","TEXT"},
                    {"subject_id","TEXT"},
                    {"thumbnail_url","TEXT"},
                    {"title","TEXT"},
                    {"file_url","TEXT"},
                    {"local_file_url","TEXT"},
                    {"file_size","TEXT"},
                    {"page_count","TEXT"},
                    {"description","TEXT"},
                    {"file_type","TEXT"}
                }
            },
            new Table
            {
                Table_Name = "video_view_details",
                Attribute = new Dictionary<string, string>()
                {
                    {"id","TEXT"},
                    {"file_type","TEXT"},
                    {"status","TEXT"},
                    {"video_id","TEXT"},
                    {"view_time","TEXT"},
                    {"start_time","TEXT"},
                    {"end_time","TEXT"},
                    {"remaining_time","TEXT"}
                }
            }
        };
        #endregion

        #region CreateDatabaseFile
        /// <summary>
        /// create the database file if file is not exist.
        /// </summary>
        public static void Create_Database_File()
        {
            // Database_File_Exist also creates the parent folder when it is missing, so CreateFile
            // below has a place to write.
            if (Database_File_Exist() is false)
            {
                // Writes an empty database file; the tables are added by Create_Tables.
                SQLiteConnection.CreateFile($@"{DatabaseFilePath}");
            }
            // Runs whether the file was new or not: create if not exists leaves existing tables as
            // they are and adds any table from DatabaseTables that the file lacks, so repeat calls
            // change nothing else.
            Create_Tables();
        }

        /// <summary>
        /// create all tables on the database file if that is not exist.
        /// </summary>
        private static void Create_Tables()
        {
            // One connection serves all the create statements.
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                foreach (var table in DatabaseTables)
                {
                    #region Query Make
                    // With columns enumerated in dictionary order, a table named t with {id TEXT,
                    // title TEXT} comes out as: create Table if not Exists t(id TEXT, title TEXT);
                    string query = $"create Table if not Exists {table.Table_Name}(";
                    // ElementAt(i) enumerates the dictionary from its start each time, returning
                    // its i-th pair.
                    for (int i = 0; i < table.Attribute.Count; i += 1)
                    {
                        // Five pieces per column: the text so far, the name, a space, the type and
                        // the separator.
                        string[] querys = new string[5];
                        querys[0] = query;                                                  //old query
                        querys[1] = table.Attribute.ElementAt(i).Key;                       //attribute Name
                        querys[2] = " ";
                        querys[3] = table.Attribute.ElementAt(i).Value;                     //attribute value
                        // The separator follows every column but the last: with 7 columns, i = 0
                        // to 5 get ", " and i = 6 gets "". A table with no columns would leave
                        // "t()", which SQLite rejects, so each entry needs at least one.
                        querys[4] = (i + 1 >= table.Attribute.Count) ? "" : ", ";   //add comma in end.
                        query = string.Concat(querys);                                      //new Query.
                    }
                    // Closes the column list opened in the statement head.
                    query += ");";
                    #endregion
                    var sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                    // Each table is created by its own statement; if one throws, the tables after
                    // it in the list are not created and the exception leaves the method, with the
                    // using block disposing the connection.
                    sqlite_cmd.ExecuteNonQuery();
                }
                sqlite_conn.Close();
            }
        }
        #endregion

        #region DatabaseFile Exist
        /// <summary>
        /// check the Local database file is exists or not.
        /// </summary>
        /// <returns>if the local database file is exist then return true other wise false.</returns>
        public static bool Database_File_Exist()
        {
            // FileInfo only describes the path; nothing is read from the file here.
            FileInfo fileInfo = new FileInfo(DatabaseFilePath);
            // The folder is created here as a side effect, so even a call made only to check
            // leaves the folder behind.
            if (fileInfo.Directory.Exists is false)
            {
                fileInfo.Directory.Create();
            }
                // Only the presence of the file is tested, not whether it holds a valid database
                // or the tables.
                return fileInfo.Exists;
        }
        #endregion

        //Insert Function.
        #region Insert User
        /// <summary>
        /// This is for inserting user in the user table.
        /// </summary>
        /// <param name="id">server registered id</param>
        /// <param name="name">user name</param>
        /// <param name="mobile">user mobile number</param>
        public static void Insert_User(string name,string mobile,string password,string activation_key,
            string Jwt,string id, string User_Data)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Fifteen pieces: the statement head, then seven placeholder and separator pairs,
                // the last separator closing the VALUES list. Placeholder order must follow the
                // column list in strings[0], since values land in columns by position.
                string[] strings = new string[15];
                strings[0] = $"INSERT INTO userOnly (UserName ,user_mobile , password , activation_key , JWT , id , user_data)" +
                    $" VALUES (";
                strings[1] = "@name"; strings[2] = $" , ";
                strings[3] = "@mobile"; strings[4] = $" , ";
                strings[5] = "@password"; strings[6] = $" , ";
                strings[7] = "@activation_key"; strings[8] = $" , ";
                strings[9] = "@Jwt"; strings[10] = $" , ";
                strings[11] = "@id"; strings[12] = $" , ";
                strings[13] = "@User_Data"; strings[14] = $" )";
                string query = string.Concat(strings);

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                // Each parameter name must match a placeholder exactly; the values travel apart
                // from the SQL text, so quotes in a password or token need no escaping.
                sqlite_cmd.Parameters.AddWithValue("@name", name);
                sqlite_cmd.Parameters.AddWithValue("@mobile", mobile);
                sqlite_cmd.Parameters.AddWithValue("@password", password);
                sqlite_cmd.Parameters.AddWithValue("@activation_key", activation_key);
                sqlite_cmd.Parameters.AddWithValue("@Jwt", Jwt);
                sqlite_cmd.Parameters.AddWithValue("@id", id);
                sqlite_cmd.Parameters.AddWithValue("@User_Data", User_Data);
                // Rows affected, 1 when the insert succeeds; nothing checks for an existing user
                // first, so each call adds another row to userOnly.
                int count = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Update User
        /// <summary>
        /// update Users
        /// </summary>
        /// <param name="keyValues">key,newValue</param>
        public static void Update_Users(Dictionary<string, string> keyValues)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // No where clause is added, so every row of userOnly takes the new values.
                string query = "update userOnly set ";
                //make the my Update query.
                bool First = true;
                // index numbers the placeholders so the second loop can pair each with its value.
                int index = 0;
                // Column names go into the SQL as they are and only the values become parameters.
                // Example: {JWT: "t", id: "5"} builds "update userOnly set JWT = @value0,id =
                // @value1". An empty dictionary leaves "update userOnly set ", which SQLite
                // rejects, so at least one pair is required.
                foreach (var value in keyValues)
                {
                    string[] strings = new string[5];
                    strings[0] = query;
                    strings[1] = First ? "" : ",";
                    strings[2] = value.Key;
                    strings[3] = " = "; strings[4] = $"@value{index}";
                    query = string.Concat(strings);
                    First = false;
                    index += 1;
                }
                //end

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                // This second pass must enumerate the same unchanged dictionary, so that @valueN
                // binds the value of the N-th key from the first pass.
                index = 0;
                foreach (var value in keyValues)
                {
                    sqlite_cmd.Parameters.AddWithValue($"@value{index}", value.Value);
                    index += 1;
                }
                // Count of rows changed; it is not returned to the caller.
                int UpdatedCount = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion
        #region Get From Users
        /// <summary>
        /// Reads one column of the user row. The key is a column name of userOnly and goes into the
        /// SQL text as it is, as in Update_Users. With no row or no value the result is "".
        /// </summary>
        public static string Get_From_Users(string key)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // limit 1 with no order by yields whichever row SQLite returns first, which
                // matters once userOnly holds more than one row, as repeated Insert_User calls
                // allow.
                SQLiteCommand sqlite_cmd = new SQLiteCommand($"select {key} from userOnly limit 1", sqlite_conn);
                // ExecuteScalar returns the first column of the first row: null when there is no
                // row, DBNull when the cell is NULL.
                object value = sqlite_cmd.ExecuteScalar();
                sqlite_conn.Close();
                return value == null || value is DBNull ? "" : value.ToString();
            }
        }
        #endregion

        #region Get Subject List
        /// <summary>
        /// Returns every row of the subjects table, one dictionary of column name and value per
        /// subject, the same shape Update_Subjects takes.
        /// </summary>
        public static List<Dictionary<string, string>> Get_Subject_List()
        {
            List<Dictionary<string, string>> Subjects = new List<Dictionary<string, string>>();
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // select * returns the table's columns, which for a table made by Create_Tables
                // are exactly the keys listed for subjects.
                SQLiteCommand sqlite_cmd = new SQLiteCommand("select * from subjects", sqlite_conn);
                using (SQLiteDataReader reader = sqlite_cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // A fresh dictionary for each row, so the rows share no state.
                        Dictionary<string, string> Subject = new Dictionary<string, string>();
                        for (int i = 0; i < reader.FieldCount; i += 1)
                        {
                            // GetName supplies the key; a NULL cell becomes "" and any other value
                            // its ToString text, so every value comes back as a string whatever
                            // SQLite stored.
                            Subject.Add(reader.GetName(i), reader.IsDBNull(i) ? "" : reader.GetValue(i).ToString());
                        }
                        Subjects.Add(Subject);
                    }
                }
                sqlite_conn.Close();
            }
            // An empty subjects table gives an empty list, not null.
            return Subjects;
        }
        #endregion

        #region Insert Subjects
        /// <summary>
        /// This is for inserting subject in the subjects table.
        /// </summary>
        /// <param name="id">server registered id</param>
        /// <param name="title">subject title</param>
        /// <param name="image_icon">subject image icon</param>
        /// <param name="description">subject description</param>
        /// <param name="stream_name">subject stream name</param>
        /// <param name="stream_id">subject stream id</param>
        public static void Insert_Subject(string id, string title, string activate, string image_icon, string description,
            string stream_name, string stream_id)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Same layout as Insert_User: head, then seven placeholder and separator pairs.
                // @image_icon fills subject_image_icon only by its position in the list, so the
                // two must stay in the same place.
                string[] strings = new string[15];
                strings[0] = $"INSERT INTO subjects (id , title, activate , subject_image_icon" +
                    $" , description , stream_name , stream_id) VALUES (";
                strings[1] = "@id"; strings[2] = $" , ";
                strings[3] = "@title"; strings[4] = $" , ";
                strings[5] = "@activate"; strings[6] = $" , ";
                strings[7] = "@image_icon"; strings[8] = $" , ";
                strings[9] = "@description"; strings[10] = $" , ";
                strings[11] = "@stream_name"; strings[12] = $" , ";
                strings[13] = "@stream_id"; strings[14] = $" )";
                string query = string.Concat(strings);

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                sqlite_cmd.Parameters.AddWithValue("@id", id);
                sqlite_cmd.Parameters.AddWithValue("@title", title);
                sqlite_cmd.Parameters.AddWithValue("@activate", activate);
                sqlite_cmd.Parameters.AddWithValue("@image_icon", image_icon);
                sqlite_cmd.Parameters.AddWithValue("@description", description);
                sqlite_cmd.Parameters.AddWithValue("@stream_name", stream_name);
                sqlite_cmd.Parameters.AddWithValue("@stream_id", stream_id);
                // There is no check on id: inserting a subject whose id is already stored adds a
                // second row, and Update_Subjects would then change both.
                int count = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Update Subjects
        public static void Update_Subjects(Dictionary<string, string> keyValues, string where_Id)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                string query = "update subjects set ";
                //make the my Update query.
                bool First = true;
                int index = 0;
                // Example: {title: "Maths", activate: "1"} with where_Id "7" builds "update
                // subjects set title = @value0,activate = @value1 where id = @where_Id", bound to
                // Maths, 1 and 7.
                foreach (var value in keyValues)
                {
                    string[] strings = new string[5];
                    strings[0] = query;
                    strings[1] = First ? "" : ",";
                    strings[2] = value.Key;
                    strings[3] = " = "; strings[4] = $"@value{index}";
                    query = string.Concat(strings);
                    First = false;
                    index += 1;
                }
                // The id is compared as text, matching the TEXT column; if no row carries it,
                // nothing changes and no error is raised.
                query += " where id = @where_Id";
                //end

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                // Must enumerate the dictionary in the same order as the first loop so each
                // @valueN gets its own key's value.
                index = 0;
                foreach (var value in keyValues)
                {
                    sqlite_cmd.Parameters.AddWithValue($"@value{index}", value.Value);
                    index += 1;
                }
                // @where_Id cannot clash with the @valueN names, so a dictionary key named id can
                // change a row's id while the row is found by its old id.
                sqlite_cmd.Parameters.AddWithValue("@where_Id", where_Id);
                int UpdatedCount = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Insert Videos
        /// <summary>
        /// Insert a video to database.
        /// </summary>   
        /// <param name="id">video id in server</param>
        /// <param name="subject_id">subject id</param>
        /// <param name="thumbnail_url">thumbnail url</param>
        /// <param name="title">video title</param>
        /// <param name="file_unique_id">video file unique id</param>
        /// <param name="local_file_url">video locally downloaded url</param>
        /// <param name="video_time">video time</param>
        /// <param name="description">about video</param>
        /// <param name="file_type">video extension</param>
        /// <param name="video_type">video type</param>
        /// <param name="playtime">play time</param>
        /// <param name="remaining_time">remaining time</param>
        public static void Insert_Videos(string id, string subject_id, string thumbnail_url, string title, string file_unique_id,
            string local_file_url, string video_time, string description, string file_type, string video_type, string playtime, string remaining_time )
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Twenty-five pieces: the head plus twelve placeholder and separator pairs, one
                // per videos column, in the column order written in strings[0].
                string[] strings = new string[25];
                strings[0] = $"INSERT INTO videos (id , subject_id , thumbnail_url , title , file_unique_id" +
                    $" , local_file_url , video_time , description , file_type , video_type , playtime , remaining_time) VALUES (";
                strings[1] = "@id"; strings[2] = $" , ";
                strings[3] = "@subject_id"; strings[4] = $" , ";
                strings[5] = "@thumbnail_url"; strings[6] = $" , ";
                strings[7] = "@title"; strings[8] = $" , ";
                strings[9] = "@file_unique_id"; strings[10] = $" , ";
                strings[11] = "@local_file_url"; strings[12] = $" , ";
                strings[13] = "@video_time"; strings[14] = $" , ";
                strings[15] = "@description"; strings[16] = $" , ";
                strings[17] = "@file_type"; strings[18] = $" , ";
                strings[19] = "@video_type"; strings[20] = $" , ";
                strings[21] = "@playtime"; strings[22] = $" , ";
                strings[23] = "@remaining_time"; strings[24] = $" )";
                string query = string.Concat(strings);

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                // Twelve parameters, one for each placeholder; a missing one would leave its
                // placeholder unbound.
                sqlite_cmd.Parameters.AddWithValue("@id", id);
                sqlite_cmd.Parameters.AddWithValue("@subject_id", subject_id);
                sqlite_cmd.Parameters.AddWithValue("@thumbnail_url", thumbnail_url);
                sqlite_cmd.Parameters.AddWithValue("@title", title);
                sqlite_cmd.Parameters.AddWithValue("@file_unique_id", file_unique_id);
                sqlite_cmd.Parameters.AddWithValue("@local_file_url", local_file_url);
                sqlite_cmd.Parameters.AddWithValue("@video_time", video_time);
                sqlite_cmd.Parameters.AddWithValue("@description", description);
                sqlite_cmd.Parameters.AddWithValue("@file_type", file_type);
                sqlite_cmd.Parameters.AddWithValue("@video_type", video_type);
                sqlite_cmd.Parameters.AddWithValue("@playtime", playtime);
                sqlite_cmd.Parameters.AddWithValue("@remaining_time", remaining_time);
                // Each call adds one row; a video id already present is stored again rather than
                // replaced.
                int count = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Update Videos
        /// <summary>
        /// Update Videos Table by passing 
        /// a dictionary type object(contains key(column name) ,value(value for that column).
        /// and pass video id.
        /// </summary>
        /// <param name="keyValues"></param>
        /// <param name="where_Id"></param>
        public static void Update_Videos(Dictionary<string, string> keyValues, string where_Id)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Keys must be videos columns, for example playtime or remaining_time.
                string query = "update videos set ";
                //make the my Update query.
                bool First = true;
                int index = 0;
                // Example: {playtime: "120", remaining_time: "30"} builds "update videos set
                // playtime = @value0,remaining_time = @value1"; as with the other updates, an
                // empty dictionary produces SQL that SQLite rejects.
                foreach (var value in keyValues)
                {
                    string[] strings = new string[5];
                    strings[0] = query;
                    strings[1] = First ? "" : ",";
                    strings[2] = value.Key;
                    strings[3] = " = "; strings[4] = $"@value{index}";
                    query = string.Concat(strings);
                    First = false;
                    index += 1;
                }
                // Limits the change to rows whose id equals where_Id; with no match, zero rows
                // change.
                query += " where id = @where_Id";
                //end

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                index = 0;
                foreach (var value in keyValues)
                {
                    // Binds values in the key order of the first loop, which is what ties @valueN
                    // to its column.
                    sqlite_cmd.Parameters.AddWithValue($"@value{index}", value.Value);
                    index += 1;
                }
                sqlite_cmd.Parameters.AddWithValue("@where_Id", where_Id);
                int UpdatedCount = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Insert Pdf
        /// <summary>
        /// Insert a file to database.<br></br>
        /// pass parameters.
        /// </summary>        
        /// <param name="id">file id in server</param>
        /// <param name="subject_id">subject id</param>
        /// <param name="thumbnail_url">thumbnail url</param>
        /// <param name="title">file title</param>
        /// <param name="file_url">file url</param>
        /// <param name="file_size">file size in length</param>
        /// <param name="page_count">file pages</param>
        /// <param name="description">about file</param>
        /// <param name="file_type">file extension</param>
        public static void Insert_Pdf(string id, string subject_id, string thumbnail_url, string title, string file_url,
            string file_size, string page_count, string description, string file_type)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Nineteen pieces: the head plus nine placeholder and separator pairs.
                // local_file_url exists in the files table but is not in this column list, so new
                // rows leave it NULL until Update_Pdf sets it.
                string[] strings = new string[19];
                strings[0] = $"INSERT INTO files (id , subject_id , thumbnail_url , title , file_url , file_size , page_count , description , file_type) VALUES (";
                strings[1] = "@id"; strings[2] = $" , ";
                strings[3] = "@subject_id"; strings[4] = $" , ";
                strings[5] = "@thumbnail_url"; strings[6] = $" , ";
                strings[7] = "@title"; strings[8] = $" , ";
                strings[9] = "@file_url"; strings[10] = $" , ";
                strings[11] = "@file_size"; strings[12] = $" , ";
                strings[13] = "@page_count"; strings[14] = $" , ";
                strings[15] = "@description"; strings[16] = $" , ";
                strings[17] = "@file_type"; strings[18] = $" )";
                string query = string.Concat(strings);

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                sqlite_cmd.Parameters.AddWithValue("@id", id);
                sqlite_cmd.Parameters.AddWithValue("@subject_id", subject_id);
                sqlite_cmd.Parameters.AddWithValue("@thumbnail_url", thumbnail_url);
                sqlite_cmd.Parameters.AddWithValue("@title", title);
                sqlite_cmd.Parameters.AddWithValue("@file_url", file_url);
                sqlite_cmd.Parameters.AddWithValue("@file_size", file_size);
                sqlite_cmd.Parameters.AddWithValue("@page_count", page_count);
                sqlite_cmd.Parameters.AddWithValue("@description", description);
                sqlite_cmd.Parameters.AddWithValue("@file_type", file_type);
                // Each call inserts one row; no existing file row with the same id is looked for.
                int count = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Update Pdf
        /// <summary>
        /// Update Pdf(Files Table) by passing 
        /// a dictionary type object(contains key(column name) ,value(value for that column)<br></br>
        /// and pass Pdf(file) id.
        /// </summary>
        /// <param name="keyValues"></param>
        /// <param name="where_Id"></param>
        public static void Update_Pdf(Dictionary<string, string> keyValues, string where_Id)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Keys must be columns of the files table, local_file_url included.
                string query = "update files set ";
                //make the my Update query.
                bool First = true;
                int index = 0;
                // Example: {local_file_url: "a.pdf"} with where_Id "3" builds "update files set
                // local_file_url = @value0 where id = @where_Id".
                foreach (var value in keyValues)
                {
                    string[] strings = new string[5];
                    strings[0] = query;
                    strings[1] = First ? "" : ",";
                    strings[2] = value.Key;
                    strings[3] = " = "; strings[4] = $"@value{index}";
                    query = string.Concat(strings);
                    First = false;
                    index += 1;
                }
                // Rows are chosen by text comparison on id; if several rows share that id, all of
                // them change.
                query += " where id = @where_Id";
                //end

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                index = 0;
                foreach (var value in keyValues)
                {
                    // Index restarts at 0 so the names match those written into the SQL by the
                    // first loop.
                    sqlite_cmd.Parameters.AddWithValue($"@value{index}", value.Value);
                    index += 1;
                }
                sqlite_cmd.Parameters.AddWithValue("@where_Id", where_Id);
                int UpdatedCount = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Insert History
        /// <summary>
        /// This is for inserting History in the video_view_details table.
        /// </summary>
        /// <param name="id">history id for tracking purpose.</param>
        /// <param name="file_type">type of file(video or file)</param>
        /// <param name="video_id">video id </param>
        /// <param name="view_time">Total Watched time</param>
        /// <param name="start_time">Start Time</param>
        /// <param name="end_time">End Time</param>
        /// <param name="remaining_time">Remaining Time</param>
        public static void Insert_history(string id, string file_type, string status, string video_id, string view_time,
            string start_time, string end_time, string remaining_time)
        {          
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Seventeen pieces: the head plus eight placeholder and separator pairs, one per
                // video_view_details column.
                string[] strings = new string[17];
                strings[0] = $"INSERT INTO video_view_details (id , file_type , status , video_id , view_time" +
                    $" , start_time , end_time , remaining_time) VALUES (";
                strings[1] = "@id"; strings[2] = $" , ";
                strings[3] = "@file_type"; strings[4] = $" , ";
                strings[5] = "@status"; strings[6] = $" , ";
                strings[7] = "@video_id"; strings[8] = $" , ";
                strings[9] = "@view_time"; strings[10] = $" , ";
                strings[11] = "@start_time"; strings[12] = $" , ";
                strings[13] = "@end_time"; strings[14] = $" , ";
                strings[15] = "@remaining_time"; strings[16] = $" )";
                string query = string.Concat(strings);

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                sqlite_cmd.Parameters.AddWithValue("@id", id);
                sqlite_cmd.Parameters.AddWithValue("@file_type", file_type);
                // status is stored as given, in the third column.
                sqlite_cmd.Parameters.AddWithValue("@status", status);
                sqlite_cmd.Parameters.AddWithValue("@video_id", video_id);
                sqlite_cmd.Parameters.AddWithValue("@view_time", view_time);
                sqlite_cmd.Parameters.AddWithValue("@start_time", start_time);
                sqlite_cmd.Parameters.AddWithValue("@end_time", end_time);
                sqlite_cmd.Parameters.AddWithValue("@remaining_time", remaining_time);
                // Each call adds a history row; id is not checked against rows already stored.
                int count = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion

        #region Update History
        /// <summary>
        /// Update video_view_details(History Table) by passing 
        /// a dictionary type object(contains key(column name) ,value(value for that column).
        /// and where_id(history id)
        /// </summary>
        /// <param name="keyValues"></param>
        /// <param name="where_Id"></param>
        public static void Update_History(Dictionary<string, string> keyValues, string where_Id)
        {
            using (SQLiteConnection sqlite_conn = new SQLiteConnection($"{connectionString}"))
            {
                sqlite_conn.Open();
                // Keys must be columns of video_view_details, such as view_time or end_time.
                string query = "update video_view_details set ";
                //make the my Update query.
                bool First = true;
                int index = 0;
                // Example: {view_time: "300", end_time: "t2"} builds "update video_view_details
                // set view_time = @value0,end_time = @value1"; at least one pair is needed for
                // valid SQL.
                foreach (var value in keyValues)
                {
                    string[] strings = new string[5];
                    strings[0] = query;
                    strings[1] = First ? "" : ",";
                    strings[2] = value.Key;
                    strings[3] = " = "; strings[4] = $"@value{index}";
                    query = string.Concat(strings);
                    First = false;
                    index += 1;
                }
                // Only rows whose history id equals where_Id are changed; none matching means
                // nothing changes.
                query += " where id = @where_Id";
                //end

                SQLiteCommand sqlite_cmd = new SQLiteCommand(query, sqlite_conn);
                index = 0;
                foreach (var value in keyValues)
                {
                    // Pairs each value with the placeholder number its key received in the first
                    // loop.
                    sqlite_cmd.Parameters.AddWithValue($"@value{index}", value.Value);
                    index += 1;
                }
                sqlite_cmd.Parameters.AddWithValue("@where_Id", where_Id);
                // Rows changed; the method returns nothing, so callers cannot tell whether the id
                // was found.
                int UpdatedCount = sqlite_cmd.ExecuteNonQuery();
                sqlite_conn.Close();
            }
        }
        #endregion
    }
}
