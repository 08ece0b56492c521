/*
 * Models an import tag. The constructor rewrites the parsed attributes into a set form: break
 * shorthands, url into select, document and image types, and image size. It then calls
 * handleConnectionString and rejects a tag that is not self-contained unless errors are ignored.
 * getInlineMode maps the inline attribute onto the nested StripMode enumeration. The remaining
 * members copy, reduce and render the tag through BaseTag helpers.
 */
using System;
using System.Runtime.CompilerServices;

using net.obteren.env.image;
using net.obteren.xmlreport;
using net.obteren.env;
using System.Runtime.Serialization;
using IKVM.Attributes;

namespace net.obteren.tags
{
	[Serializable]
	public partial class ImportTag : BaseTag
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ImportTag.StripMode getInlineMode()
		{
			// Only "true" gives FULL. Every other value, including a missing one, gives NOTHING,
			// so SINGLE_LEADING_PARA is never returned here.
			string inlineS = this.getAttribute("inline");
			if ("true".Equals(inlineS))
			{
				return ImportTag.StripMode.FULL;
			}
			return ImportTag.StripMode.NOTHING;
		}

		[Serializable]
		public sealed class StripMode : java.lang.Enum
		{
			private static readonly StripMode nothing;
			private static readonly StripMode singleLeadingPara;
			private static readonly StripMode full;
			private static readonly StripMode[] allValues;

			[MethodImpl(MethodImplOptions.NoInlining)]
			private StripMode(string name, int ordinal) : base(name, ordinal)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static StripMode[] values()
			{
				// Returns a clone, so callers who change the result do not change the shared
				// array.
				return (StripMode[])allValues.Clone();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static StripMode valueOf(string name)
			{
				return (StripMode)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<StripMode>.Value, name);
			}

			static StripMode()
			{
				nothing = new StripMode("NOTHING", 0);
				singleLeadingPara = new StripMode("SINGLE_LEADING_PARA", 1);
				full = new StripMode("FULL", 2);
				allValues = new StripMode[]{nothing, singleLeadingPara, full};
			}

			public static StripMode NOTHING
			{
				get
				{
					return nothing;
				}
			}

			public static StripMode SINGLE_LEADING_PARA
			{
				get
				{
					return singleLeadingPara;
				}
			}

			public static StripMode FULL
			{
				get
				{
					return full;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImportTag(java.util.Map map, bool selfContained, bool ignoreErrors) : base(map, BaseTag.IMPORT, 0)
		{
			if (attributes.containsKey(PROP_BREAK))
			{
				// Each shorthand expands to two parts joined by a semicolon, so "both-page"
				// becomes "before-page;after-page". Any other break value is left as it is.
				if ("both-page".Equals(attributes.get(PROP_BREAK)))
				{
					attributes.put(PROP_BREAK, "before-page;after-page");
				}
				else if ("both-inline".Equals(attributes.get(PROP_BREAK)))
				{
					attributes.put(PROP_BREAK, "before-inline;after-inline");
				}
			}
			if (containsAttribute("url"))
			{
				// The url moves to the select attribute with a leading "!" ensured, so both
				// "a.docx" and "!a.docx" give "!a.docx". The url attribute is then removed.
				if (!this.getAttribute("url").StartsWith("!"))
				{
					attributes.put(PROP_SELECT, "!" + this.getAttribute("url"));
				}
				else
				{
					attributes.put(PROP_SELECT, this.getAttribute("url"));
				}
				attributes.remove("url");
			}
			if (containsAttribute(PROP_TYPE))
			{
				// The type is lowercased before comparison, so "HTML" matches an entry in extDocs
				// and the type becomes TYPE_TEMPLATE.
				string tdocType = this.getAttribute(PROP_TYPE).ToLower();
				for (int i = 0; i < extDocs.Length; i++)
				{
					if (tdocType.Equals(extDocs[i]))
					{
						attributes.put(PROP_TYPE, TYPE_TEMPLATE);
						break;
					}
				}
			}
			// This check runs after the template check and reads the type as that step may have
			// rewritten it. A type that ImageHandler.CanHandle accepts becomes TYPE_BITMAP, except
			// "pdf", which keeps its value.
			if (containsAttribute(PROP_TYPE))
			{
				string imgType = this.getAttribute(PROP_TYPE).ToLower();
				if (ImageHandler.CanHandle(imgType) && !"pdf".Equals(imgType))
				{
					attributes.put(PROP_TYPE, TYPE_BITMAP);
				}
			}
			if (containsAttribute(PROP_IMAGE_SIZE))
			{
				string imageSize = this.getAttribute(PROP_IMAGE_SIZE);
				if (IMAGE_SIZE_FILL.Equals(imageSize))
				{
					attributes.put(PROP_IMAGE_SIZE, IMAGE_SIZE_CONTAINER);
				}
			}
			handleConnectionString();
			// Unlike the forEach and if tags, this tag is rejected when it is not self-contained.
			// The exception is thrown only after all the rewrites above.
			if (!selfContained && !ignoreErrors)
			{
				int type = 12;               
                
                throw new TagException(type, this);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ImportTag(ImportTag src) : base(src)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void reduceToObjectAttributes()
		{
			removeBitmapObjectAttributes();
		}

		/// <summary>
		/// Neither argument is read. A tag built by the copy constructor is returned.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ImportTag duplicate(int copyProps, int copyBody)
		{
			ImportTag result = new ImportTag(this);
			return result;
		}

		public override string tagNodeName()
		{
			return "Import";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override string toText(bool obfuscatePasswords)
		{
			bool impl = obfuscatePasswords;
			string result = toTagText("<wr:import", BaseTag.IMPORT, true, impl);
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toDisplay(int type)
		{
			return toDisplay(type, "[import]");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string textTagInObject()
		{
			// The reduction, which removes bitmap object attributes, runs on a copy built by the
			// copy constructor rather than on this tag.
			ImportTag copy = new ImportTag(this);
			copy.reduceToObjectAttributes();
			TRAP.trap();
			return copy.getFullTag();
		}

		public override bool isControl()
		{
			return false;
		}

		public override int getXmlType()
		{
			return BaseTag.IMPORT;
		}

		public override string toString()
		{
			return "<wr:import ... />";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static ImportTag()
		{
			extDocs = new string[]{"docx", "htm", "html", "rtf", "xlsx", "xml"};
		}

		/// <summary>
		/// Lowercase extensions that mark an imported type as a template. The constructor
		/// lowercases the type before comparing it with each entry.
		/// </summary>
		internal static readonly string[] extDocs = new string[6]
		{
		  "docx",
		  "htm",
		  "html",
		  "rtf",
		  "xlsx",
		  "xml"
		};

		[HideFromJava]
		protected ImportTag(SerializationInfo info, StreamingContext context)
		  : base(info, context)
		{
		}
	}
}
