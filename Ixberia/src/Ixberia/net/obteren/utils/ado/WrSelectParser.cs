using System;
using System.Text;
using System.Text.RegularExpressions;
using net.obteren.utils;

namespace Ixberia.net.obteren.utils.ado;

/// <summary>
/// Break a full select statement into it's primary parts.
/// </summary>
public class WrSelectParser
{
    public enum PARTS
    {
        START = 0,
        COLUMNS,
        FROM,
        WHERE,
        GROUP_BY,
        ORDER_BY,
        END
    };

    private readonly bool isValid;
    private readonly string[] selectParts;
    /// <summary>
    /// Longer alternatives come first so "select distinct" is matched whole and not stopped at
    /// "select". The first match wins, even one inside a subquery.
    /// </summary>
    private static readonly Regex regexSelect = new("(\\s+|^)(select\\s+distinctrow\\s+|select\\s+distinct\\s+|select\\s+all\\s+|select\\s+)", RegexOptions.IgnoreCase);
    private static readonly Regex regexFrom = new("\\s+(from)\\s+", RegexOptions.IgnoreCase);
    /// <summary>
    /// Each clause regex takes its first match in the whole string. A "where" inside a subquery in
    /// the column list can split the statement in the wrong place.
    /// </summary>
    private static readonly Regex regexWhere = new("\\s+(where)(\\(|\\s+)", RegexOptions.IgnoreCase);
    private static readonly Regex regexGroupBy = new("(\\)|\\s+)(group)\\s+by(\\(|\\s+)", RegexOptions.IgnoreCase);
    private static readonly Regex regexOrderBy = new("(\\)|\\s+)(order)\\s+by\\s+", RegexOptions.IgnoreCase);
    private static readonly Regex regexJoin = new("(\\)|\\s+)((join)|(inner\\s+join)|(left\\s+join)|(right\\s+join)|(full\\s+join)|(outer\\s+join))\\s+", RegexOptions.IgnoreCase);
    private static readonly Regex regexOn = new("\\s+(on)(\\(|\\s+)", RegexOptions.IgnoreCase);
    private static readonly Regex regexAs = new("\\s+(as)\\s+", RegexOptions.IgnoreCase);

    /// <summary>
    /// Parse the select.
    /// </summary>
    /// <param name="select">SQL select statement to parse.</param>
    public WrSelectParser(string select)
    {
        this.isValid = false;
        // There is one slot per PARTS value. Concatenating START through END in order rebuilds the
        // select from its first keyword onward.
        this.selectParts = new string[7];

        // Group 1 = 1 characters before "select" (may be empty) (except for match on first character, where group 1 is an empty string)
        // Group 2 = "select", "select distinct", "select all"

        Match m = regexSelect.Match(select);
        // With no select or from, IsValid stays false and the parts stay null.
        if (!m.Success)
            return;
        Match mFrom = regexFrom.Match(select);
        if (!mFrom.Success)
            return;
        Match mWhere = regexWhere.Match(select);
        Match mGroupBy = regexGroupBy.Match(select);
        Match mOrderBy = regexOrderBy.Match(select);

        // part0 is the select keyword together with the whitespace matched before it; part1 starts where it ends.
        this.selectParts[(int) PARTS.START] = select.Substring(m.Index, m.Length);

        // get columns part 
        this.selectParts[(int) PARTS.COLUMNS] = select.Substring(m.Index + m.Length, mFrom.Groups[1].Index - (m.Index + m.Length));

        // get from part 
        Trap.trap(mOrderBy.Success);
        // FROM ends at the first of where, group by, order by, or the end of the string. Each part
        // keeps its leading keyword.
        int endFrom = mWhere.Success ? mWhere.Groups[1].Index : mGroupBy.Success ? mGroupBy.Groups[2].Index : mOrderBy.Success ? mOrderBy.Groups[2].Index : select.Length;
        // A keyword found before FROM marks the parse invalid and leaves the later parts null.
        if (endFrom < mFrom.Groups[1].Index)
            return;
        this.selectParts[(int) PARTS.FROM] = select.Substring(mFrom.Groups[1].Index, endFrom - mFrom.Groups[1].Index);

        // get where part
        if (mWhere.Success)
        {
            endFrom = mGroupBy.Success ? mGroupBy.Groups[2].Index : mOrderBy.Success ? mOrderBy.Groups[2].Index : select.Length;
            if (endFrom < mWhere.Groups[1].Index)
                return;
            this.selectParts[(int) PARTS.WHERE] = select.Substring(mWhere.Groups[1].Index, endFrom - mWhere.Groups[1].Index);
        }
        else
            this.selectParts[(int) PARTS.WHERE] = "";

        // get group by part
        if (mGroupBy.Success)
        {
            endFrom = mOrderBy.Success ? mOrderBy.Groups[2].Index : select.Length;
            if (endFrom < mGroupBy.Groups[2].Index)
                return;
            this.selectParts[(int) PARTS.GROUP_BY] = select.Substring(mGroupBy.Groups[2].Index, endFrom - mGroupBy.Groups[2].Index);
        }
        else
            this.selectParts[(int) PARTS.GROUP_BY] = "";

        if (mOrderBy.Success)
            // from Groups[2].Index to end of the string.
            this.selectParts[(int) PARTS.ORDER_BY] = select.Substring(mOrderBy.Groups[2].Index, select.Length - mOrderBy.Groups[2].Index);
        else
            this.selectParts[(int) PARTS.ORDER_BY] = "";

        this.selectParts[(int) PARTS.END] = "";
        // IsValid is only set after every slot is filled, so a valid parser never returns a null
        // part.
        this.isValid = true;
    }

    /// <summary>
    /// Indicates if this object was created successfully. If it has been created successfully all the properties should return valid data.
    /// </summary>
    public bool IsValid => this.isValid;

    /// <summary>
    /// Return all preceeding parts - excluding given part.
    /// </summary>
    /// <param name="part">Part to get.</param>
    /// <returns>Preceeding parts.</returns>
    public string GetPreceeding(PARTS part)
    {
        StringBuilder ret = new();

        // For ORDER_BY this joins START, COLUMNS, FROM, WHERE and GROUP_BY.
        for (int p = 0; p < (int) part; p++)
            ret.Append(this.selectParts[p]);

        return ret.ToString();
    }

    /// <summary>
    /// Returns given part.
    /// </summary>
    /// <param name="part">Part to get.</param>
    /// <returns>Given part.</returns>
    public string GetPart(PARTS part)
    {
        return this.selectParts[(int) part];
    }

    /// <summary>
    /// Returns all suceeding parts - excluding given part.
    /// </summary>
    /// <param name="part">Last part to get.</param>
    /// <returns>Suceeding parts.</returns>
    public string GetSuceeding(PARTS part)
    {
        StringBuilder ret = new();

        for (int p = (int) part + 1; p <= (int) PARTS.END; p++)
            ret.Append(this.selectParts[p]);

        return ret.ToString();
    }

    /// <summary>
    /// Returns an array of table names from the FROM clause.
    /// </summary>
    public string[] FromTables
    {
        get
        {
            // split from clause
            string[] subs = this.GetPart(PARTS.FROM).Trim().Substring(4).Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
            System.Collections.Generic.List<string> ret = new();
            foreach (string sub in subs)
            {
                string tbl = sub.Trim();
                if (tbl.Length == 0)
                    continue;

                // Only the first join in each comma segment is found. Any tables joined after it
                // are left out.
                Match m = regexJoin.Match(tbl);
                if (!m.Success)
                {
                    // no join syntax - should be the entire segment for a table.
                    ret.Add(RemoveAlias(tbl));
                    continue;
                }

                // join syntax - start with the part until join.
                string tbl1 = tbl.Substring(0, m.Index).Trim();
                ret.Add(RemoveAlias(tbl1));

                tbl = tbl.Substring(m.Index + m.Length).Trim();
                m = regexOn.Match(tbl);
                // Without an "on" clause the right-hand table of the join is dropped.
                if (!m.Success)
                {
                    Trap.trap();
                    continue;
                }

                // get the table until "on" or the end of the statement.
                string tbl2 = tbl.Substring(0, m.Index).Trim();
                ret.Add(RemoveAlias(tbl2));
            }

            return ret.ToArray();
        }
    }

    /// <summary>
    /// Removes alias from a table name (so users can do joins with aliases).
    /// </summary>
    /// <param name="tableName">Full table with alias.</param>
    /// <returns>Just table name (with the schema - if any).</returns>
    private static string RemoveAlias(string tableName)
    {
        // "dbo.T as x" gives "dbo.T". Without "as", a trailing word made only of letters and
        // digits is taken as the alias.
        Match m = regexAs.Match(tableName);
        if (m.Success)
            return tableName.Substring(0, m.Index).Trim();

        int ind = tableName.LastIndexOf(' ');
        if (ind == -1)
        {
            // table name with no spaces??
            Trap.trap();
            return tableName;
        }

        // if there are any non-alphanumeric characters before the last space, this is not an alias, but a no-alias usage of join.
        // At this point we are not going to include joined tables just written inside the string (as opposed to join tables via join syntax).
        for (int i = ind + 1; i < tableName.Length; i++)
        {
            // A last word with other characters, such as "x.y", is kept as part of the table name.
            if (!char.IsLetterOrDigit(tableName[i]))
            {
                Trap.trap();
                return tableName;
            }
        }

        // use the standard sql alias syntax - table_name alias
        return tableName.Substring(0, ind).Trim();
    }
}
