/*
 * Gathers validation statistics, each a map from schema component to count, and writes the latest
 * one to a destination. The recipient field receives each map and appends it to collectedStats
 * through access_100. report then passes only the last map to a StatisticsReporter bound to the
 * given processor and destination, and does nothing until a map has arrived.
 */
using com.weldelia.ee.validate;
using net.sf.saxon.lib;
using net.sf.saxon.s9api;
using IKVM.Attributes;

namespace com.weldelia.ee.s9api
{
	
	public class ValidationStatistics:java.lang.Object
	{
		/// <summary>
		/// Maps are kept in arrival order and never cleared here, so older maps stay but are not
		/// reported.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		[Signature("Ljava/util/List<Ljava/util/Map<Lnet/sf/saxon/type/SchemaComponent;Ljava/lang/Integer;>;>;")]
        private java.util.List collectedStats;
		
		protected internal ValidationStatisticsRecipient recipient;
		
		[Throws(new System.String[] { "net.sf.saxon.s9api.SaxonApiException" })]
		[LineNumberTable(new byte[]{159, 170, 110, 102, 104, 159, 6})]
		public virtual void  report(Processor processor, Destination destination)
		{
			// Without this check, an empty list would make get(size() - 1) ask for index -1.
			if (collectedStats.size() > 0)
			{
                StatisticsReporter statReporter = new StatisticsReporter();
                statReporter.setReceiver(processor, destination);
                // With three maps collected, this reads index 2, the newest.
                statReporter.notifyValidationStatistics((java.util.Map) collectedStats.get(collectedStats.size() - 1));
			}
		}

		[LineNumberTable(new byte[]{159, 159, 136, 139})]
		public ValidationStatistics()
		{
			ValidationStatistics enclosingInstance = this;
            collectedStats = new java.util.ArrayList();
			recipient = new AnonymousValidationStatisticsRecipient(enclosingInstance);
		}
		
		[Modifiers(Modifiers.Static | Modifiers.Synthetic)]
		[LineNumberTable(17)]
		internal static java.util.List access_100(ValidationStatistics x0)
		{
			return x0.collectedStats;
		}
		
		[EnclosingMethod(null, null, null)]
		internal class AnonymousValidationStatisticsRecipient:java.lang.Object, ValidationStatisticsRecipient
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal ValidationStatistics enclosingInstance;

			[LineNumberTable(21)]
			internal AnonymousValidationStatisticsRecipient(ValidationStatistics enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			
			[Signature("(Ljava/util/Map<Lnet/sf/saxon/type/SchemaComponent;Ljava/lang/Integer;>;)V")]
			[LineNumberTable(new byte[]{159, 165, 114})]
			public virtual void notifyValidationStatistics(java.util.Map @stats)
			{
				// Each call adds a new entry, so a map sent twice is stored twice.
				ValidationStatistics.access_100(enclosingInstance).add(stats);
			}
		}
    }
}
