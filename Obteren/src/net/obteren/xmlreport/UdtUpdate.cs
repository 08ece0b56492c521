/*
 * Reads user-defined tag items from a report definition stream and turns each one into a Doclet
 * holding its guid, name and Base64-decoded body bytes. UdtUpdate itself stores only a guid.
 * Doclet, Datasource and Variable extend it, and the last two also keep a reference to an owning
 * UdtUpdate.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.xmlreport
{
	public class UdtUpdate : java.lang.Object
	{
		private string guid;

		[LineNumberTable(new byte[]
		{
			159,
			173,
			104,
			103
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal UdtUpdate(string guid)
		{
			this.guid = guid;
		}

		public virtual string getGuid()
		{
			return this.guid;
		}

		[LineNumberTable(new byte[]
		{
			39,
			103,
			134,
			108,
			114,
			109,
			110,
			110,
			110,
			117,
			137,
			105,
			133
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"net.obteren.env.xml.TinyException"
		})]
		public static UdtUpdate.Doclet[] factory(java.io.InputStream rdlxFile)
		{
			// Parses the whole stream into a document first. The path below then selects each item
			// element under user-defined-tags/items, and a document without such items gives an
			// empty array.
			net.obteren.env.xml.TinyDocument tinyDocument = net.obteren.env.xml.TinyDocument.load(rdlxFile);
			java.util.ArrayList arrayList = new java.util.ArrayList();
			net.obteren.env.xml.TinyList tinyList = tinyDocument.selectNodes("user-defined-tags/items/item");
			java.util.Iterator iterator = tinyList.iterator();
			while (iterator.hasNext())
			{
				net.obteren.env.xml.TinyElement tinyElement = (net.obteren.env.xml.TinyElement)iterator.next();
				string itemGuid = tinyElement.getAttribute("guid");
				string bodyText = tinyElement.valueOf("./body");
				string itemName = tinyElement.getAttribute("name");
				// The body text is turned into bytes with the platform's default charset before
				// Base64 decoding, so the Doclet stores the decoded raw bytes, not text.
				UdtUpdate.Doclet doclet = new UdtUpdate.Doclet(itemGuid, net.obteren.env.Base64Encoder.decode(java.lang.String.instancehelper_getBytes(bodyText)));
				doclet.name = itemName;
				((java.util.List)arrayList).add(doclet);
			}
			// Sizing the target array to the list lets toArray fill and return it, with the
			// Doclets in document order.
			return (UdtUpdate.Doclet[])((java.util.List)arrayList).toArray(new UdtUpdate.Doclet[((java.util.List)arrayList).size()]);
		}

		public class Datasource : UdtUpdate
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal UdtUpdate outerUpdate;

			[LineNumberTable(new byte[]
			{
				27,
				103,
				105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Datasource(UdtUpdate this1, string guid) : base(guid)
			{
				this.outerUpdate = this1;
			}
		}

		public class Doclet : UdtUpdate
		{
			public string name;

			private byte[] file;

			[LineNumberTable(new byte[]
			{
				7,
				105,
				103
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Doclet(string guid, byte[] file) : base(guid)
			{
				this.file = file;
			}

			public virtual byte[] getFile()
			{
				return this.file;
			}
		}

		public class Variable : UdtUpdate
		{
			[Modifiers(Modifiers.Final | Modifiers.Synthetic)]
			internal UdtUpdate outerUpdate;

			[LineNumberTable(new byte[]
			{
				21,
				103,
				105
			})]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public Variable(UdtUpdate this1, string guid) : base(guid)
			{
				this.outerUpdate = this1;
			}
		}
	}
}
