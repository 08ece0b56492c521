/*
 * Abstract base for Open XML report processors, leaving the report type and duplicate() to
 * subclasses. Most options live in the property set returned by getProperties(), under keys
 * starting "openxml.". The chart-as-chart flag is the exception: it is a plain field. Every
 * constructor hands its streams or source to ProcessReport and then sets that flag to true. The
 * two copy constructors then replace it with the source's value.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.io;

namespace net.obteren.xmlreport
{
	[Implements(new string[] { "net.obteren.xmlreport.ProcessOpenXmlAPI" })]
	public abstract class ProcessOpenXml : ProcessReport, ProcessOpenXmlAPI
	{
		/// <summary>Runs the class initialiser before a subclass uses this class.</summary>
		public static void __clinit()
		{
		}

		public abstract override int getReportType();

		public abstract override string getReportTypeString();

		public abstract override ProcessReportAPIBase duplicate(OutputStream @out);

		[LineNumberTable(new byte[]
		{
			159, 179, 233, 51, 231,
			78
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessOpenXml(InputStream template) : base(template)
		{
			this.writeChartAsChart = true;
		}

		[LineNumberTable(new byte[]
		{
			2, 234, 36, 231, 93
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessOpenXml(InputStream template, OutputStream report) : base(template, report)
		{
			this.writeChartAsChart = true;
		}

		[LineNumberTable(new byte[]
		{
			19, 235, 19, 231, 110
		})]
		[Obsolete]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProcessOpenXml(InputStream xmlData, InputStream template, OutputStream report) : base(xmlData, template, report)
		{
			this.writeChartAsChart = true;
		}

		[LineNumberTable(new byte[]
		{
			36, 234, 2, 231, 127,
			108
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ProcessOpenXml(ProcessOpenXml src, OutputStream @out) : base(src, @out)
		{
			this.writeChartAsChart = true;
			// The true default set just above is overwritten here, so a duplicate keeps whatever
			// chart mode the source processor had.
			this.writeChartAsChart = src.writeChartAsChart;
		}

		[LineNumberTable(new byte[]
		{
			50, 233, 159, 180, 231, 160,
			77, 104, 103, 172, 140, 114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal ProcessOpenXml(ProcessReport src) : base(src)
		{
			this.writeChartAsChart = true;
			// The source can be any ProcessReport. Only an Open XML source has a chart flag to
			// copy; for any other source the flag stays true.
			ProcessOpenXml processOpenXml = src as ProcessOpenXml;
			if (processOpenXml != null)
			{
				this.writeChartAsChart = processOpenXml.writeChartAsChart;
			}
			// The new processor takes the source's parameters. The two call flags are reset to
			// false rather than copied, so the copy starts its own processing cycle.
			this.parameters = src.parameters;
			this.processCompleteCalled = false;
			this.processBatchInitCalled = false;
		}

		[LineNumberTable(118)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int getCopyMetadata()
		{
			// Reads the integer stored by setCopyMetadata under the same key.
			return this.getProperties().getApiInt("openxml.copy-metadata");
		}

		[LineNumberTable(new byte[]
		{
			79, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void setCopyMetadata(int copy)
		{
			this.getProperties().setApiInt("openxml.copy-metadata", copy);
		}

		[LineNumberTable(138)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCopyDrawings()
		{
			return this.getProperties().getBoolean("openxml.copy-drawings");
		}

		[LineNumberTable(new byte[]
		{
			159, 106, 162, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCopyDrawings(bool copyDrawings)
		{
			this.getProperties().set("openxml.copy-drawings", copyDrawings);
		}

		[LineNumberTable(156)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isCopyShapes()
		{
			return this.getProperties().getBoolean("openxml.copy-shapes");
		}

		[LineNumberTable(new byte[]
		{
			159, 101, 98, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCopyShapes(bool copyShapes)
		{
			this.getProperties().set("openxml.copy-shapes", copyShapes);
		}

		// These obsolete accessors use the field directly, not the property set. The flag is
		// therefore not stored alongside the other "openxml." options.
		[Obsolete]
		public virtual bool isChartsAsCharts()
		{
			return this.writeChartAsChart;
		}

		[Obsolete]
		public virtual void setChartsAsCharts(bool writeAsChart)
		{
			this.writeChartAsChart = writeAsChart;
		}

		[LineNumberTable(202)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool isRecalculateOnOpen()
		{
			return this.getProperties().getBoolean("openxml.recalculate");
		}

		[LineNumberTable(new byte[]
		{
			159, 90, 162, 115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setRecalculateOnOpen(bool recalc)
		{
			this.getProperties().set("openxml.recalculate", recalc);
		}

		// The field defaults to true in every constructor, and the copy constructors overwrite it
		// from an Open XML source.
		private bool writeChartAsChart;
	}
}
