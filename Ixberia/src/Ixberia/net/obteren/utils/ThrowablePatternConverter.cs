using System;
using System.IO;
using log4net.Core;
using log4net.Layout.Pattern;
using log4net.Util;

namespace Ixberia.net.obteren.utils {
  public class ThrowablePatternConverter : PatternLayoutConverter {
    protected override void Convert(TextWriter writer, LoggingEvent loggingEvent) {
      // Only java.lang.Throwable errors are written; any other exception, or none, makes the cast
      // give null and nothing is output.
      Exception o = loggingEvent.ExceptionObject as java.lang.Throwable;
      if (o == null) return;
      bool first = true;
      while (o != null) {
        if (!first) {
          // Only causes get the "Caused by:" prefix with their full type name; the outermost error
          // prints its bare message.
          writer.Write("Caused by: " + o.GetType().FullName + ": ");
        }
        first = false;
        writer.WriteLine(o.Message);
        writer.WriteLine(o.StackTrace);
        o = o.InnerException;
      }
    }
  }
}
