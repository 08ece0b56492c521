/*
 * Adds positional parameters to a WrUnknownCommand: index 3 becomes parameter "p3", and a null
 * value is sent as DBNull.Value.
 */
using System;
using System.Data.Common;
using net.obteren.utils.ado.Unknown;

namespace Ixberia.net.obteren.utils.ado.DevArt;

class WrDevArtCommand : WrUnknownCommand
{
    public WrDevArtCommand(DbProviderFactory provider) : base(provider)
    {
    }


    public override void Set(int ind, object? value)
    {
        Trap.trap();
        if (value == null)
            value = DBNull.Value;
        
        var parm = this.provider.CreateParameter();
        parm.ParameterName = "p" + ind.ToString();
        parm.Value = value;
        this.cmd.Parameters.Add(parm);
    }
}
