/*
 * Command-line check that reads an XML file of offline usage records, recomputes each record's
 * hash and compares it with the hash stored in that record. convertFileToObject unmarshals the
 * file through JAXB over a StAX reader. main then walks the records, keeps a set of stored hashes
 * seen so far, counts entries that fail either check and sums their pages, and sums pages of
 * entries that pass. It prints one summary block at the end.
 */
using System;
using net.obteren.util;
using net.obteren.util.offlinelicense;
namespace net
{
	namespace obteren
	{
		namespace util
		{
			public class OfflineUsageValidator
			{
				private static global::net.obteren.util.offlinelicense.OfflineUsages convertFileToObject(string path)
				{
					global::java.io.File file = new global::java.io.File(path);
					global::javax.xml.bind.JAXBContext jaxbContext = global::javax.xml.bind.JAXBContext.newInstance(typeof(global::net.obteren.util.offlinelicense.OfflineUsages));
					global::javax.xml.bind.Unmarshaller unmarshaller = jaxbContext.createUnmarshaller();
					global::javax.xml.stream.XMLInputFactory inputFactory = global::javax.xml.stream.XMLInputFactory.newInstance();
					// DTD and external entity support are switched off on the factory before the
					// reader is created, so a DOCTYPE or entity reference in the file is not
					// processed.
					inputFactory.setProperty(global::javax.xml.stream.XMLInputFactory.SUPPORT_DTD, global::java.lang.Boolean.FALSE);
					inputFactory.setProperty(global::javax.xml.stream.XMLInputFactory.IS_SUPPORTING_EXTERNAL_ENTITIES, global::java.lang.Boolean.FALSE);
					global::net.obteren.util.offlinelicense.OfflineUsages usages;
					try
					{
						global::javax.xml.stream.XMLStreamReader reader = inputFactory.createXMLStreamReader(new global::javax.xml.transform.stream.StreamSource(file));
						try
						{
							usages = (global::net.obteren.util.offlinelicense.OfflineUsages)unmarshaller.unmarshal(reader);
						}
						finally
						{
							// Closing in finally releases the reader even when unmarshalling
							// throws.
							reader.close();
						}
					}
					catch (global::javax.xml.stream.XMLStreamException e)
					{
						// A stream error is rewrapped as JAXBException so main handles a single
						// exception type for any load failure.
						throw new global::javax.xml.bind.JAXBException(e.getMessage(), e);
					}
					return usages;
				}

				public OfflineUsageValidator()
				{
				}

				public static void main(string[] args)
				{
					// Exactly one argument, the XML path, is accepted; anything else prints usage
					// and returns.
					if (args.Length != 1)
					{
						global::java.lang.System.err.println("Please provide the path to the XML file containing offline usages.");
						return;
					}
					string path = args[0];
					global::net.obteren.util.offlinelicense.OfflineUsages usages = null;
					try
					{
						usages = convertFileToObject(path);
					}
					catch (global::javax.xml.bind.JAXBException e)
					{
						global::java.lang.System.err.println("Error converting file to object: " + e.getMessage());
						return;
					}
					int incorrectlyGenerated = 0;
					int correctlyGenerated = 0;
					int correctlyGeneratedPages = 0;
					// Holds the stored hashes of earlier records, not the recomputed ones.
					global::java.util.HashSet usedUsages = new global::java.util.HashSet();
					for (var iter = usages.getUsages().iterator(); iter.hasNext();)
					{

						var request = (global::net.obteren.util.offlinelicense.OfflineUsageRequest)iter.next();
						string generatedHash = net.obteren.util.OfflineUsageHashUtil.generateHash(request);
						// The recomputed hash is looked up among earlier stored hashes; a hit
						// counts the entry as tampered and skips adding its own stored hash.
						if (usedUsages.contains(generatedHash))
						{
							global::java.lang.System.@out.printf("* Duplicate hash found: %s. Entry most likely tampered with.\n", new object[] {generatedHash});
							incorrectlyGenerated++;
							// Despite its name, this sums the pages of tampered entries and is
							// printed as the tampered total.
							correctlyGeneratedPages += request.getNumPages().intValue();
							continue;
						}
						// The record's stored hash is remembered before the mismatch check, so it
						// is recorded whether or not the entry matches.
						usedUsages.add(request.getHash());
						if (!global::net.obteren.NetCompatibility.StringSupport.Equals(generatedHash, request.getHash()))
						{
							global::java.lang.System.@out.printf("* Hash mismatch for usage: [Hash: %s; NumPages: %s;]\n", new object[] {request.getHash(), request.getNumPages()});
							incorrectlyGenerated++;
							correctlyGeneratedPages += request.getNumPages().intValue();
						}
						else
						{
							// This sums pages, not entries. For two 3-page records where one
							// mismatches, incorrectlyGenerated is 1, correctlyGenerated is 3 and
							// correctlyGeneratedPages is 3.
							correctlyGenerated += request.getNumPages().intValue();
						}
					}
					global::java.lang.System.@out.println("\n=============================================================");
					if (incorrectlyGenerated == 0)
					{
						global::java.lang.System.@out.println("Validation Complete.\nNo tampering detected\nTotal pages: " + correctlyGenerated);
					}
					else
					{
						global::java.lang.System.@out.printf("Validation Complete.\n* %d usage entries were tampered with\n* Total Pages untampered: %d\n* Total Pages tampered with: %d\n", new object[] {global::java.lang.Integer.valueOf(incorrectlyGenerated), global::java.lang.Integer.valueOf(correctlyGenerated), global::java.lang.Integer.valueOf(correctlyGeneratedPages)});
					}
					global::java.lang.System.@out.println("=============================================================");
				}
			}

		}
	}
}
