// Shared test kit: a fresh SQLite database per test, the example host's run, and the platform stand-in.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using ComradeSoft.SqlClient;
using ECApi.Example;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ECApi.Tests
{
    public static class TestKit
    {
        /// <summary>
        /// Path of the current test database, set by NewDb; Exec, Query, Open and Run all read it,
        /// so each test has to call NewDb before them.
        /// </summary>
        public static string Db { get; private set; }

        /// <summary>A fresh database file made from schema.sql; Config.ConnectionString points at it.</summary>
        public static string NewDb()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ecapi-tests");
            Directory.CreateDirectory(dir);
            // The "N" format gives 32 hex digits without hyphens, so each test gets its own file
            // under the shared temp folder; nothing here deletes these files.
            Db = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".sqlite");
            Host.CreateDatabase(Db);
            // Set to the bare file path, while Open builds its own "Data Source=" string from the
            // same path.
            Config.ConnectionString = Db;
            return Db;
        }

        public static void Exec(string sql)
        {
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Reads every row into a detached DataTable and then closes the connection, so callers can
        /// inspect results without holding SQLite open.
        /// </summary>
        public static DataTable Query(string sql)
        {
            var table = new DataTable();
            using (var connection = Open())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                using (var reader = command.ExecuteReader())
                {
                    // Columns are typed object so each cell keeps whatever type the SQLite reader
                    // hands back.
                    for (int i = 0; i < reader.FieldCount; i++) table.Columns.Add(reader.GetName(i), typeof(object));
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
            }
            return table;
        }

        /// <summary>Runs the example host on the test database: Run("upload", "Jst", "TradeOrders", "1", "BranchId=1").</summary>
        public static JObject Run(params string[] args)
        {
            // The database path is always passed as the host's first argument, ahead of the
            // caller's arguments.
            string json = Host.Run(new[] { Db }.Concat(args).ToArray());
            // Puts ConnectionString back to the test database, so later Exec, Query or NewDb-based
            // checks in the same test use it whatever the run left there.
            Config.ConnectionString = Db;
            return JObject.Parse(json);
        }

        static SqliteConnection Open()
        {
            var connection = new SqliteConnection("Data Source=" + Db);
            connection.Open();
            return connection;
        }
    }

    /// <summary>PlatformServer on a free loopback port, answering with the given replies in order.</summary>
    public sealed class FakePlatform : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "ecapi-tests", Guid.NewGuid().ToString("N"));
        readonly PlatformServer.Server server;

        public FakePlatform(params string[] replies)
        {
            Directory.CreateDirectory(dir);
            // Replies are joined into a single JSON array, so each one must be valid JSON text; no
            // replies gives "[]".
            File.WriteAllText(Path.Combine(dir, "replies.json"), "[" + string.Join(",", replies) + "]");
            // Port 0 asks for any free port, and Url reads the port actually bound from
            // server.Port.
            server = PlatformServer.Server.Start(0, Path.Combine(dir, "replies.json"), Path.Combine(dir, "requests.log"));
        }

        public string Url => "http://127.0.0.1:" + server.Port;

        public List<JObject> Requests
        {
            get
            {
                string log = Path.Combine(dir, "requests.log");
                if (!File.Exists(log)) return new List<JObject>();
                // ReadWrite sharing allows reading while the server may still hold the log open;
                // each non-blank line is parsed as one JSON request.
                using (var stream = new FileStream(log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd().Split('\n').Where(l => l.Trim() != "").Select(JObject.Parse).ToList();
            }
        }

        /// <summary>
        /// Only the server is disposed; the temp folder and its files are left in place.
        /// </summary>
        public void Dispose() => server.Dispose();
    }
}
