// Stand-in for the ERP database's own stored procedures that the project EXECs (the functions
// it calls are rewritten by TSql). Each computes its result from the database's rows, in its
// plainest form:
//   p_GetNo @codingCode, @BranchId, @IntCount, @No OUT: the next number of the EntCodingRule row
//     of that code and branch: Heard + date part (CYMD yyyyMMdd, CYM yyyyMM, CY yyyy) + the
//     sequence padded to Length; Value moves on by IntCount; @No gets the first number of the block.
//   p_GetGoodsUnitPrice @DataTable, @BillTypeCode, @AccountId, @DateNow, @GoodsTable | @GoodsId:
//     fills the #temp table @DataTable with GoodsId, UnitPrice for the goods of @GoodsTable (its
//     GoodsId column) or the comma-separated @GoodsId: the account's price from a completed price
//     adjustment in force on @DateNow, else the price of the account's DpPriceType, else
//     ErpGoods.UnitPrice.
using System;
using System.Collections.Generic;
using System.Linq;
using ComradeSoft.Common;
using Microsoft.Data.Sqlite;

namespace ComradeSoft.SqlClient
{
    internal static class DbRoutines
    {
        public static void Exec(SQLHelper h, SqliteConnection c, List<Tok> toks, Dictionary<string, object> vars)
        {
            string name = toks[1].Name;
            var args = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            var outs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            int i = 2;
            while (i < toks.Count)
            {
                if (toks[i].Is(",")) { i++; continue; }
                string arg = toks[i].T.TrimStart('@');
                var v = toks[i + 2];
                object value = v.K == TK.Param ? (vars.TryGetValue(v.T.TrimStart('@'), out var pv) ? pv : null)
                    : v.K == TK.Str ? v.T.Substring(1, v.T.Length - 2).Replace("''", "'")
                    : v.Is("NULL") ? null : (object)v.T;
                args[arg] = value;
                i += 3;
                if (i < toks.Count && (toks[i].Is("OUT") || toks[i].Is("OUTPUT"))) { outs[arg] = v.T.TrimStart('@'); i++; }
            }
            if (name.Equals("p_GetNo", StringComparison.OrdinalIgnoreCase)) GetNo(h, c, args, outs, vars);
            else if (name.Equals("p_GetGoodsUnitPrice", StringComparison.OrdinalIgnoreCase)) GetGoodsUnitPrice(h, c, args);
            else throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
        }

        static object Arg(Dictionary<string, object> args, string name) => args.TryGetValue(name, out var v) ? v : null;

        static void GetNo(SQLHelper h, SqliteConnection c, Dictionary<string, object> args, Dictionary<string, string> outs, Dictionary<string, object> vars)
        {
            var p = new Dictionary<string, object>
            {
                ["Code"] = DataConverter.ToString(Arg(args, "codingCode")),
                ["BranchId"] = DataConverter.ToLong(Arg(args, "BranchId"))
            };
            var rule = h.Query(c, "SELECT CodingRuleId, Heard, CYMD, CYM, CY, Length, Value FROM EntCodingRule WHERE CodingCode = @Code AND BranchId = @BranchId", p);
            string no = null;
            if (rule.Rows.Count > 0)
            {
                var r = rule.Rows[0];
                long first = DataConverter.ToLong(r["Value"]) + 1;
                long count = Math.Max(1, DataConverter.ToLong(Arg(args, "IntCount"), 1));
                string date = DataConverter.ToBool(r["CYMD"]) ? DateTime.Now.ToString("yyyyMMdd")
                    : DataConverter.ToBool(r["CYM"]) ? DateTime.Now.ToString("yyyyMM")
                    : DataConverter.ToBool(r["CY"]) ? DateTime.Now.ToString("yyyy") : "";
                no = DataConverter.ToString(r["Heard"]) + date + first.ToString().PadLeft(DataConverter.ToInt(r["Length"]), '0');
                h.Exec(c, "UPDATE EntCodingRule SET Value = Value + @Count, UpdateTime = @Now WHERE CodingRuleId = @Id",
                    new Dictionary<string, object> { ["Count"] = count, ["Now"] = SQLHelper.Now(), ["Id"] = r["CodingRuleId"] });
            }
            if (outs.TryGetValue("No", out var target)) vars[target] = no;
        }

        static void GetGoodsUnitPrice(SQLHelper h, SqliteConnection c, Dictionary<string, object> args)
        {
            string table = DataConverter.ToString(Arg(args, "DataTable"));
            string goodsTable = DataConverter.ToString(Arg(args, "GoodsTable"));
            string goods;
            if (goodsTable != "") goods = "SELECT GoodsId FROM " + Name(goodsTable);
            else goods = "SELECT Id FROM \"" + h.CreateTmpTableOn(c, DataConverter.ToString(Arg(args, "GoodsId"))) + "\"";
            var p = new Dictionary<string, object>
            {
                ["AccountId"] = DataConverter.ToString(Arg(args, "AccountId")),
                ["DateNow"] = DataConverter.ToString(Arg(args, "DateNow"))
            };
            h.Exec(c, "CREATE TEMP TABLE " + Name(table) + " AS SELECT G.GoodsId, COALESCE("
                + "(SELECT D.UnitPrice FROM ErpGoodsAdjustmentPriceDetail D JOIN ErpGoodsAdjustmentPrice A ON A.AdjustmentPriceId = D.AdjustmentPriceId"
                + " WHERE D.AccountId = @AccountId AND D.GoodsId = G.GoodsId AND A.IsCompleted = 1 AND A.ExecuteTime IS NOT NULL"
                + " AND date(A.StartTime) <= date(@DateNow) AND date(A.EndTime) >= date(@DateNow) ORDER BY A.ExecuteTime DESC LIMIT 1),"
                + "(SELECT PT.UnitPrice FROM ErpGoodsPriceType PT JOIN ErpFnSettlementAccount S ON S.DpPriceType = PT.PriceId"
                + " WHERE S.AccountId = @AccountId AND PT.GoodsId = G.GoodsId LIMIT 1), G.UnitPrice) AS UnitPrice"
                + " FROM ErpGoods G WHERE G.GoodsId IN (" + goods + ")", p);
        }

        static string Name(string table) => "\"" + table.Trim('[', ']', '"') + "\"";
    }
}
