using System;
using System.Data;
using System.Data.Common;
using Ixberia.net.obteren.utils;

namespace net.obteren.utils.ado.ODBC
{
  /// <summary>
  /// A command.
  /// </summary>
  public class WrOdbcCommand : WrCommand
  {
    /// <summary>
    /// The ODBC driver.
    /// </summary>
    private DbProviderFactory provider;

    /// <summary>
    /// The specific syntax operatons for this database.
    /// </summary>
    protected net.obteren.utils.ado.WrSyntax syntax;

    /// <summary>
    /// Allocate a new command (but not the underlying DB command) for a specific provider.
    /// </summary>
    /// <param name="provider">The ODBC driver.</param>
    /// <param name="odbcProvider">The name of the ODBC driver.</param>
    public WrOdbcCommand(DbProviderFactory provider, String odbcProvider)
    {
      this.provider = provider;
      // The syntax comes from the ODBC vendor's rules, not the OLE DB ones.
      syntax = WrOdbcVendor.CalcSyntax(provider, odbcProvider);

      cmd = provider.CreateCommand();
      cmd.CommandType = CommandType.Text;
    }

    /// <summary>
    /// Set a parameter to a value.
    /// </summary>
    /// <param name="ind"></param>
    /// <param name="value"></param>
    public override void Set(int ind, object value)
    {
      if (value == null)
        value = DBNull.Value;

      Trap.trap();
      DbParameter p = provider.CreateParameter();
      // Parameters are named "@p" plus the index, for example index 2 gives "@p2". They are added
      // in call order, and each call adds a new parameter.
      p.ParameterName = "@p" + ind.ToString();
      p.Value = value;
      cmd.Parameters.Add(p);
    }

    /// <summary>
    /// Execute an insert and return the primary key inserted.
    /// </summary>
    /// <param name="pkName">Name of primary key.</param>
    /// <returns>Primary key.</returns>
    public override long ExecuteInsert(string pkName)
    {
      // Appends a SQL Server style identity query. The scalar is expected to be a decimal, and a
      // different type fails the cast.
      cmd.CommandText += "; select scope_identity()";
      return (long)(Decimal)cmd.ExecuteScalar();
    }

    /// <summary>
    /// Set/get the command text.
    /// </summary>
    public override string CommandText
    {
      get
      {
        return cmd.CommandText;
      }
      set
      {
        // Text is passed through the syntax conversion when set, so the getter returns the
        // converted text, not the value assigned. A null syntax throws here.
        cmd.CommandText = syntax.ConvertSelect(value);
      }
    }

    /// <summary>
    /// Execute the command and return a WrDataReader.
    /// </summary>
    /// <returns></returns>
    public override IDataReader ExecuteReader()
    {
      // The native reader is wrapped so callers get the WrDataReader behaviour.
      return new WrOdbcDataReader(cmd.ExecuteReader());
    }

    /// <summary>
    /// Execute the command and return a WrDataReader.
    /// </summary>
    /// <param name="behavior">behaviour.</param>
    /// <returns></returns>
    public override IDataReader ExecuteReader(CommandBehavior behavior)
    {
      return new WrOdbcDataReader(cmd.ExecuteReader(behavior));
    }
  }
}
