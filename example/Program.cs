// The example host: does the ERP host's part for the ECApi plug-ins (upload, download, create,
// qimen, data) on a SQLite stand-in of the ERP database, and prints the result as JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ComradeSoft.SqlClient;
using ECApi.Base;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;

namespace ECApi.Example
{
    public static class Host
    {
        /// <summary>
        /// Printed for every argument error; the fixed positional arguments come first, followed by
        /// any number of key=value pairs.
        /// </summary>
        const string Usage = @"usage:
  <db.sqlite> upload   <Platform> <ModuleCode> <BillId> [key=value ...]
  <db.sqlite> download <Platform> <ModuleCode> [key=value ...]
  <db.sqlite> create   <Platform> <ModuleCode> <bill.json> [key=value ...]
  <db.sqlite> qimen    <Platform> <ModuleCode> [key=value ...]
  <db.sqlite> data     <ModuleCode> <BillId> [key=value ...]
Platform: KingDee, YonYou, DorteDex, Pritalia, Jst, CalneLia";

        /// <summary>
        /// Keys are matched case-insensitively here, but the key as typed also goes into the class
        /// name, and that name is looked up case-sensitively.
        /// </summary>
        static readonly Dictionary<string, EcPlatformType> Platforms = new Dictionary<string, EcPlatformType>(StringComparer.OrdinalIgnoreCase)
        {
            { "KingDee", EcPlatformType.金蝶星空云 }, { "YonYou", EcPlatformType.用友 }, { "DorteDex", EcPlatformType.悦舍WMS },
            { "Pritalia", EcPlatformType.百胜E3 }, { "Jst", EcPlatformType.聚水潭 }, { "CalneLia", EcPlatformType.管易 },
        };

        /// <summary>
        /// Only an ArgumentException gives exit code 2, with its message on standard error. Plug-in
        /// failures already come back from Run as JSON with exit code 0.
        /// </summary>
        public static int Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            try
            {
                Console.WriteLine(Run(args));
                return 0;
            }
            catch (ArgumentException ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 2;
            }
        }

        /// <summary>Runs one command line and returns the result as JSON text.</summary>
        public static string Run(string[] args)
        {
            string command = args.Length > 1 ? args[1] : "";
            // Fixed argument counts: data needs the database, the command, ModuleCode and BillId
            // (4), upload and create need five, and download and qimen need four. For "db.sqlite
            // upload Jst X 42 BranchId=3" the fixed part is five arguments, and one pair follows.
            int fixedCount = command == "data" ? 4 : command == "upload" || command == "create" ? 5 : 4;
            if (args.Length < fixedCount || !new[] { "upload", "download", "create", "qimen", "data" }.Contains(command))
                throw new ArgumentException(Usage);
            // The database file has to exist before Config.ConnectionString is pointed at it.
            CreateDatabase(args[0]);
            Config.ConnectionString = args[0];

            var where = new Dictionary<string, string>();
            foreach (string pair in args.Skip(fixedCount))
            {
                int eq = pair.IndexOf('=');
                // Each pair splits at its first '='. A missing '=' (-1) or an empty key (0) is
                // rejected, a value may contain '=' or be empty, and a repeated key keeps its last
                // value.
                if (eq <= 0) throw new ArgumentException("not a key=value pair: " + pair + "\n" + Usage);
                where[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            // BranchId is 0 when not given, and the pair also stays in the dictionary that is
            // passed on.
            long branchId = where.ContainsKey("BranchId") ? long.Parse(where["BranchId"]) : 0;

            // The data command needs no platform; any failure, including a missing class, comes
            // back as a failed SynchResult.
            if (command == "data")
            {
                try
                {
                    return JsonConvert.SerializeObject(Find<IBillSynchData>("ECApi.BillSynchData." + args[2]).GetSynchData(args[3], where));
                }
                catch (Exception ex)
                {
                    return JsonConvert.SerializeObject(new SynchResult { IsSuccess = false, errorDesc = ex.Message });
                }
            }
            if (!Platforms.TryGetValue(args[2], out EcPlatformType platform))
                throw new ArgumentException("unknown platform: " + args[2] + "\n" + Usage);
            // A SynchPlatform given by the caller is kept; otherwise it is set to the platform's
            // enum name.
            if (!where.ContainsKey("SynchPlatform")) where["SynchPlatform"] = platform.ToString();
            string moduleCode = args[3];
            // For example, Jst with module X gives ECApi.Jst.Synch.X.
            string className = "ECApi." + args[2] + ".Synch." + moduleCode;
            SynchResult result;
            try
            {
                switch (command)
                {
                    case "upload":
                        var upload = new SynchUpload { ModuleCode = moduleCode, BillId = args[4], BranchId = branchId, PlatformType = platform };
                        // Datas stays as SynchUpload leaves it when the module has no data class.
                        SynchData data = GetSynchData(moduleCode, args[4], where);
                        if (data != null) upload.Datas = data.Datas;
                        result = Find<ISynch>(className).Upload(upload);
                        break;
                    case "create":
                        // The bill JSON is read from the file; BillId and BillType come from the
                        // pairs and are null when absent.
                        var bill = new DBillData
                        {
                            ModuleCode = moduleCode, PlatformType = platform, BranchId = branchId, objJson = File.ReadAllText(args[4]),
                            BillId = where.ContainsKey("BillId") ? where["BillId"] : null, BillType = where.ContainsKey("BillType") ? where["BillType"] : null,
                        };
                        result = Find<ICreadeDownloadBill>(className).CreadeDownloadBill(bill);
                        break;
                    default:
                        var download = new SynchDownload { ModuleCode = moduleCode, BranchId = branchId, PlatformType = platform, WhereDatas = where };
                        // Paging values are set only when given, so otherwise SynchDownload's own
                        // values apply.
                        if (where.ContainsKey("PageIndex")) download.PageIndex = int.Parse(where["PageIndex"]);
                        if (where.ContainsKey("PageSize")) download.PageSize = int.Parse(where["PageSize"]);
                        result = command == "qimen" ? Find<IQiMenSynch>(className).QimenDownload(download) : Find<ISynch>(className).Download(download);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any plug-in exception, including a class that cannot be found, is returned as a
                // failed result instead of ending the program.
                result = new SynchResult { IsSuccess = false, errorDesc = ex.Message };
            }
            return JsonConvert.SerializeObject(result);
        }

        /// <summary>Asks ECApi.BillSynchData.ModuleCode for the bill's data; null when no such class is built.</summary>
        static SynchData GetSynchData(string moduleCode, string billId, Dictionary<string, string> where)
        {
            // A class that exists but is not an IBillSynchData throws on the cast, and Run turns
            // that into a failed result.
            Type type = FindType("ECApi.BillSynchData." + moduleCode);
            if (type == null) return null;
            return ((IBillSynchData)Activator.CreateInstance(type)).GetSynchData(billId, where);
        }

        /// <summary>
        /// Checks that the class exists and implements T, then creates it through its public
        /// parameterless constructor; each failed check throws InvalidOperationException.
        /// </summary>
        static T Find<T>(string className) where T : class
        {
            Type type = FindType(className);
            if (type == null) throw new InvalidOperationException("no class " + className + " is built yet");
            if (!typeof(T).IsAssignableFrom(type)) throw new InvalidOperationException(className + " is not an " + typeof(T).Name);
            return (T)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Loads each ECApi.*.dll beside the program, skipping the example and test assemblies, and
        /// returns the first one that holds the class. GetFiles gives no guaranteed order, so a
        /// name found in two assemblies may resolve to either.
        /// </summary>
        static Type FindType(string className)
        {
            string dir = AppContext.BaseDirectory;
            foreach (string file in Directory.GetFiles(dir, "ECApi.*.dll"))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (name == "ECApi.Example" || name == "ECApi.Tests") continue;
                Type type = Assembly.Load(new AssemblyName(name)).GetType(className);
                if (type != null) return type;
            }
            return null;
        }

        /// <summary>Makes the database file from schema.sql when it doesn't exist.</summary>
        public static void CreateDatabase(string path)
        {
            // An existing file is used as it is and is never re-run against the schema; a new file
            // gets the whole of schema.sql executed as one command.
            if (File.Exists(path)) return;
            string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
            using (var connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path }.ToString()))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
