/*
 * Represents a link element that holds a target string, a link kind (0 or LINK_INTERNAL) and an
 * rId string. A link is built from a target with a kind or with an rId, from a fields object, or
 * by factory. factory reads a HYPERLINK or REF field command, splits it with
 * ElementField.parseOptions and picks the target and kind from its switches. The two public target
 * constructors trim the target. Equality and hashing use only the kind and the target, so setting
 * rId later with set_rId changes neither.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.lang;
using net.obteren.document.element.@field;
using net.obteren.env;
using net.obteren.util;
using String = java.lang.String;

namespace net.obteren.document.element
{
	[Serializable]
	public partial class ElementLink : Element
	{
		/// <summary>
		/// 0 or LINK_INTERNAL, set by the constructors; the class has no setter for it.
		/// </summary>
		internal int linkType;
		/// <summary>
		/// The (url, type) constructor leaves this null; the other constructors or set_rId can fill
		/// it.
		/// </summary>
		internal string rId;
		internal string url;

		/// <summary>
		/// Trims the target, so " a.htm " and "a.htm" give equal links.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			64,
			136,
			108,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLink(string url, int type)
		{
			this.url = String.instancehelper_trim(url);
			linkType = type;
		}

		[LineNumberTable(new byte[]
		{
			92,
			105,
			108,
			108,
			108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLink(ElementLink src) : base(src)
		{
			url = src.url;
			linkType = src.linkType;
			rId = src.rId;
		}

		[LineNumberTable(176), MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ElementLink duplicate(int copyProps, int copyBody)
		{
			return new ElementLink(this);
		}

		/// <summary>
		/// Turns a field command into a link, or returns null when it finds no target; the
		/// command's first option decides how the rest is read.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			190,
			167,
			162,
			114,
			98,
			138,
			111,
			98,
			104,
			133,
			127,
			14,
			98,
			111,
			101,
			100,
			130,
			99,
			228,
			49,
			238,
			83,
			111,
			102,
			226,
			69,
			98,
			98,
			140,
			127,
			54,
			127,
			8,
			130,
			112,
			98,
			162,
			101,
			246,
			52,
			235,
			82,
			99,
			130
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public static ElementLink factory(string command)
		{
			string[] options = ElementField.parseOptions(command);
			string target = null;
			int type;
			if (String.instancehelper_equals(options[0], "HYPERLINK"))
			{
				type = 0;
				// HYPERLINK starts at kind 0. The switches \m, \n and \o are skipped, and \t calls
				// TRAP.trap and skips the option after it. Only the first other option becomes the
				// target.
				for (int i = 1; i < options.Length; i++)
				{
					// \l switches to kind 1 and takes the next option as the target, overriding
					// any earlier one, so it needs an option after it. For example, HYPERLINK,
					// a.htm, \l, Mark1 gives kind 1 and the target Mark1.
					if (String.instancehelper_equals(options[i], "\\l"))
					{
						type = 1;
						i++;
						target = options[i];
					}
					else if (!String.instancehelper_equals(options[i], "\\m") && !String.instancehelper_equals(options[i], "\\n") && !String.instancehelper_equals(options[i], "\\o"))
					{
						if (String.instancehelper_equals(options[i], "\\t"))
						{
							TRAP.trap();
							i++;
						}
						else if (target == null)
						{
							target = options[i];
						}
					}
				}
			}
			else
			{
				// Any first option other than HYPERLINK or REF goes to
				// AssertException._assert(false), and the method returns null.
				if (!String.instancehelper_equals(options[0], "REF"))
				{
					AssertException._assert(false);
					return null;
				}
				type = 1;
				// REF gives kind 1. Every option that is not one of the listed switches replaces
				// the target, so the last one wins, and TRAP.trap is told whether that option
				// contains a space (char 32).
				for (int j = 1; j < options.Length; j++)
				{
					if (!String.instancehelper_equals(options[j], "\\d") && !String.instancehelper_equals(options[j], "\\f") && !String.instancehelper_equals(options[j], "\\n") && !String.instancehelper_equals(options[j], "\\p") && !String.instancehelper_equals(options[j], "\\r") && !String.instancehelper_equals(options[j], "\\t") && !String.instancehelper_equals(options[j], "\\w") && !String.instancehelper_equals(options[j], "\\h"))
					{
						target = options[j];
						TRAP.trap(String.instancehelper_indexOf(options[j], 32) != -1);
					}
				}
			}
			ElementLink result;
			// When no target was found, the result is null rather than a link with a null url.
			if (target == null)
			{
				result = null;
			}
			else
			{
				result = new ElementLink(target, type);
			}
			return result;
		}

		/// <summary>
		/// The kind is fixed at 0 here, and the rId is kept as given.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			76,
			136,
			108,
			103,
			103
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public ElementLink(string url, string rId)
		{
			this.url = String.instancehelper_trim(url);
			this.rId = rId;
			linkType = 0;
		}

		[LineNumberTable(new byte[]
		{
			83,
			104
		}), MethodImpl(MethodImplOptions.NoInlining)]
		private ElementLink()
		{
		}

		/// <summary>
		/// The same reference returns true at once. Otherwise the kind and the url must match,
		/// while rId and base state are ignored.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			99,
			102,
			138,
			135,
			112,
			149
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object o)
		{
			if (this == o)
			{
				return true;
			}
			if (!(o is ElementLink))
			{
				return false;
			}
			ElementLink link = (ElementLink)o;
			return linkType == link.linkType && String.instancehelper_equals(url, link.url);
		}

		/// <summary>
		/// Combines the values as 29 times the url hash plus the kind, with int wraparound; a url
		/// hash of 10 and kind 1 give 291. rId stays out of the hash, as it does in equals.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			112,
			108,
			108
		}), MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int hash = String.instancehelper_hashCode(url);
			hash = 29 * hash + linkType;
			return hash;
		}

		public override int getType()
		{
			return TYPE_LINK;
		}

		public virtual string getUrl()
		{
			return url;
		}

		public virtual int getLinkType()
		{
			return linkType;
		}

		/// <summary>
		/// The link kind of a link to a bookmark in the document (0 is an external link).
		/// </summary>
		public const int LINK_INTERNAL = 1;

		public virtual string get_rId()
		{
			return rId;
		}

		public virtual void set_rId(string rId)
		{
			this.rId = rId;
		}

		/// <summary>
		/// Prints only the url, for example "{link:a.htm}", without the kind or the rId.
		/// </summary>
		[LineNumberTable(229), MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			return new StringBuilder().append("{link:").append(url).append("}").toString();
		}

		/// <summary>
		/// Forwards to duplicate, which ignores both ints and copies the url, the kind and the rId.
		/// </summary>
		[LineNumberTable(25), Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic), EditorBrowsable(EditorBrowsableState.Never), MethodImpl(MethodImplOptions.NoInlining)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		[HideFromJava]
		protected ElementLink(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// Each of url, linkType and rId is taken from fields only when non-null, and the url taken
		/// here is not trimmed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[IKVM.Attributes.LineNumberTable(new byte[]
		    {
		        160,
		        119,
		        105,
		        116,
		        121,
		        116
		    })]
		public ElementLink(net.obteren.document.atweb.ElementLinkFields fields) : base(fields)
		{
		    net.obteren.document.element.ElementLink _ = this;
		    if (fields.url != null)
		    {
		        url = fields.url;
		    }
		    if (fields.linkType != null)
		    {
		        linkType = fields.linkType.intValue();
		    }
		    if (fields.rId != null)
		    {
		        rId = fields.rId;
		    }
		}
	}
}
