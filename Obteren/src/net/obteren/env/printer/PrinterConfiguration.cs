using System;
using net.obteren.env;
using pdftron.Common;
using pdftron.PDF;
using Image = pdftron.PDF.Image;
namespace net.obteren.env.printer {

/// <summary>
/// Wraps one System.Drawing PrinterSettings object. Duplex and copies are read and written straight
/// through it, so swapping the settings object also swaps those values.
/// </summary>
public class PrinterConfiguration:Object {

    public enum Duplex {
        Simplex = 0,
        Horizontal = 1,
        Vertical = 2
    }

    private System.Drawing.Printing.PrinterSettings settings;
    private string jobName;
    private bool useEnginePageSize;

    public virtual void setJobName(string str) {
        jobName = str;
    }

    public virtual System.Drawing.Printing.PrinterSettings getSettings() {
        return settings;
    }

    /// <summary>
    /// Constructor </summary>
    public PrinterConfiguration() {
        // Fresh settings point at the system default printer until PrinterName is changed.
        settings = new System.Drawing.Printing.PrinterSettings();
        setJobName("ObriTro");
    }

#region setters and getters
    //=================================================================

    public virtual void setSettings(System.Drawing.Printing.PrinterSettings ps) {
        settings = ps;
    }

    public virtual void setUseEnginePageSize(bool b) {
        int a = b?1:0;
        useEnginePageSize = a != 0;
    }

    /// <summary>
    /// If true Obteren should use the less restrictive printable area of the printer (is supported) instead of
    /// a standard page size (e.g., Letter, A4).
    /// If false obteren should use an area that will be acceptable on any printer. </summary>
    public virtual bool getUseEnginePageSize() {
        return useEnginePageSize;
    }

    public virtual string getJobName() {
        return jobName;
    }

    /// <summary>
    /// Horizontal and Vertical need a printer whose CanDuplex is true. Otherwise
    /// OutputLimitationException with code 8 is thrown and the current duplex value is left
    /// unchanged.
    /// </summary>
    public virtual void setDuplex(Duplex pcd) {
        switch (pcd) {
            case Duplex.Simplex:
                getSettings().Duplex = System.Drawing.Printing.Duplex.Simplex;
                break;
            case Duplex.Horizontal:
                if (!getSettings().CanDuplex) {
                    throw new OutputLimitationException(8, java.lang.String.format("The printer %s cannot print in horizontal duplex mode", new object[] { getSettings().PrinterName }));
                }

                getSettings().Duplex = System.Drawing.Printing.Duplex.Horizontal;
                break;
            case Duplex.Vertical:
                if (!getSettings().CanDuplex) {
                    throw new OutputLimitationException(8, java.lang.String.format("The printer %s cannot print in vertical duplex mode", new object[] { getSettings().PrinterName }));
                }

                getSettings().Duplex = System.Drawing.Printing.Duplex.Vertical;
                break;
        }
    }

    /// <returns>
    ///the duplex </returns>
    public virtual Duplex getDuplex() {
        // Any other printer value, such as Default, reads back as Simplex.
        if (getSettings().Duplex == System.Drawing.Printing.Duplex.Horizontal) {
            return Duplex.Horizontal;
        } else if (getSettings().Duplex == System.Drawing.Printing.Duplex.Vertical) {
            return Duplex.Vertical;
        } else {
            return Duplex.Simplex;
        }
    }

    /// <summary>
    /// <para>designates the number of copies to print </para>
    /// <para>one or greater. </para>
    /// </summary>
    public virtual int getCopies() {
        return getSettings().Copies;
    }

    public virtual void setCopies(int i) {
        // Zero or negative counts become one copy, so setCopies(-3) prints 1 copy. Positive values
        // are cast to short.
        getSettings().Copies = (short) (i <= 0 ? 1 : i);
    }
    #endregion
}

}
