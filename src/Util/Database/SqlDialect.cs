/*
 * 执行前的SQL方言转换(唯一一处)。模块中沿用的SQL Server写法在MariaDB上执行前在此转换,
 * 字符串常量('...')内的文本不变:
 *   [name]                        -> `name`
 *   ISNULL(a,b)                   -> IFNULL(a,b)
 *   GETDATE()                     -> NOW()
 *   DELETE tbl WHERE ...          -> DELETE FROM tbl WHERE ...
 *   SELECT TOP n ...              -> SELECT ... LIMIT n        (语句开头的TOP)
 *   EXEC[UTE] proc @a, @b         -> CALL proc(@a, @b)
 *   mis_Xxx / v_RoleRights[Page]  -> 小写表名(代码中同一张表有多种大小写,库中表名一律小写)
 *   FROM/INTO/UPDATE/JOIN MisXxx  -> mis_xxx(模块类名写作表名,同 Information.Entitys.TableNames)
 *   CmsXxxs / tb_Xxx / cms_Xxx    -> cms_xxx(内容管理表的几种写法,同 Contents.Modules.TabHelper)
 * 参数一律以 @name(或 ?name)传入;列表参数的 IN @list 展开由执行层(Dapper)完成。
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Util.Database
{
    /// <summary>
    /// SQL方言转换
    /// </summary>
    public static class SqlDialect
    {
        const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled;
        /// <summary>
        /// Matches single-quoted literals, allowing backslash escapes and doubled quotes, so
        /// 'it''s' is found as one literal.
        /// </summary>
        static readonly Regex Literal = new Regex( @"'(?:[^'\\]|\\.|'')*'", RegexOptions.Compiled );
        /// <summary>
        /// The \x01 marker is excluded, so bracketed text can never swallow a literal placeholder.
        /// </summary>
        static readonly Regex Bracket = new Regex( @"\[([^\[\]\x01]+)\]", RegexOptions.Compiled );
        static readonly Regex IsNull = new Regex( @"\bISNULL\s*\(", Opt );
        static readonly Regex GetDate = new Regex( @"\bGETDATE\s*\(\s*\)", Opt );
        static readonly Regex TableCase = new Regex( @"\b(?:mis_\w+|v_RoleRights\w*)", Opt );
        /// <summary>
        /// Mis must be followed by an uppercase letter and matches case-sensitively, while the
        /// keyword matches in any case. So "from MisUserInfo" becomes "from mis_userinfo", and
        /// "FROM Mission" is left unchanged.
        /// </summary>
        static readonly Regex ClassTable = new Regex( @"\b((?i:FROM|INTO|UPDATE|JOIN))(\s+)Mis([A-Z]\w*)", RegexOptions.CultureInvariant | RegexOptions.Compiled );
        /// <summary>
        /// CmsArticles gives cms_article, because the lazy group stops before the final s. tb_News
        /// gives cms_news and cms_Tag gives cms_tag.
        /// </summary>
        static readonly Regex CmsTable = new Regex( @"\b(?:Cms([A-Z]\w*?)s|tb_(\w+)|cms_(\w+))\b", RegexOptions.CultureInvariant | RegexOptions.Compiled );
        /// <summary>
        /// This runs after the bracket rewrite, so "DELETE [t] WHERE" becomes "DELETE FROM `t`
        /// WHERE".
        /// </summary>
        static readonly Regex DeleteNoFrom = new Regex( @"\bDELETE\s+(?!FROM\b)([`\w\.]+)\s+WHERE\b", Opt );
        /// <summary>
        /// TOP is recognised only at the start of a statement: "SELECT TOP (5) * FROM t" becomes
        /// "SELECT * FROM t LIMIT 5".
        /// </summary>
        static readonly Regex Top = new Regex( @"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?\s+(.*?)\s*$", Opt | RegexOptions.Singleline );
        static readonly Regex Exec = new Regex( @"^\s*EXEC(?:UTE)?\s+([`\w\.]+)\s*(.*?)\s*$", Opt | RegexOptions.Singleline );

        /// <summary>
        /// 转换为MariaDB可执行的SQL
        /// </summary>
        public static string Translate( string sql )
        {
            if ( string.IsNullOrEmpty( sql ) )
                return sql;
            var literals = new List<string>();
            // Literals are swapped for indexed markers first, so "a='x;y'" becomes "a=\x010\x01".
            // No later rewrite, and not the split on ';', touches the text inside quotes.
            string s = Literal.Replace( sql, m => { literals.Add( m.Value ); return "\x01" + ( literals.Count - 1 ) + "\x01"; } );
            s = Bracket.Replace( s, "`$1`" );
            s = IsNull.Replace( s, "IFNULL(" );
            s = GetDate.Replace( s, "NOW()" );
            s = ClassTable.Replace( s, m => m.Groups[1].Value + m.Groups[2].Value + "mis_" + m.Groups[3].Value.ToLowerInvariant() );
            s = CmsTable.Replace( s, m => "cms_" + ( m.Groups[1].Value + m.Groups[2].Value + m.Groups[3].Value ).ToLowerInvariant() );
            // This runs after ClassTable and CmsTable, so any remaining mixed-case mis_ or
            // v_RoleRights name ends up lowercase.
            s = TableCase.Replace( s, m => m.Value.ToLowerInvariant() );
            s = DeleteNoFrom.Replace( s, "DELETE FROM $1 WHERE" );
            // Each statement is handled on its own, so the ^- and $-anchored TOP and EXEC rules
            // also apply after every semicolon.
            var statements = s.Split( ';' );
            for ( int i = 0; i < statements.Length; i++ )
            {
                string st = statements[i];
                st = Top.Replace( st, "$1$3 LIMIT $2" );
                // "EXEC p @a, @b" becomes "CALL p(@a, @b)", and an EXEC with no arguments becomes
                // "CALL p()".
                st = Exec.Replace( st, "CALL $1($2)" );
                statements[i] = st;
            }
            s = string.Join( ";", statements );
            if ( literals.Count > 0 )
                s = Regex.Replace( s, "\x01(\\d+)\x01", m => literals[int.Parse( m.Groups[1].Value )] );
            return s;
        }
    }
}
