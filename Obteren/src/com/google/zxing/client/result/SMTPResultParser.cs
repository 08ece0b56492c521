/*
 * Recognizes scanned barcode text of the form "smtp:address:subject:body", with the prefix in
 * either all-lowercase or all-uppercase, and turns it into an email result. The result has one
 * recipient, an optional subject and an optional body. Text before the first colon after the
 * prefix is the address, and the next colon splits subject from body, so any further colons stay
 * inside the body.
 */
using System;
using System.ComponentModel;
using IKVM.Attributes;
using IKVM.Runtime;
using java = global::java;

namespace com.google.zxing.client.result
{
	public sealed class SMTPResultParser : ResultParser
	{

        [HideFromJava]
        static SMTPResultParser() { global::com.google.zxing.client.result.ResultParser.dtv(); }

        public static void dpc() { }

		[LineNumberTableAttribute((ushort)27)]
		public SMTPResultParser()
            : base() { }

		[LineNumberTableAttribute(new byte[] { 159, 173, 103, 122, 130, 104, 98, 98, 105, 101, 107, 106, 105, 101, 107, 170 })]
		public global::com.google.zxing.client.result.EmailAddressParsedResult parse(global::com.google.zxing.Result result)
		{
			string massagedText = ResultParser.getMassagedText(result);
			string str = massagedText;
			// Returning null means the text is not of this kind, so other parsers can try it.
			if (!java.lang.String.instancehelper_startsWith(massagedText, "smtp:") && !java.lang.String.instancehelper_startsWith(str, "SMTP:"))
			{
				return null;
			}
			string str1 = java.lang.String.instancehelper_substring(str, 5);
			string str2 = null;
			string str3 = null;
			int num;
			if ((num = java.lang.String.instancehelper_indexOf(str1, 58)) >= 0)
			{
				str2 = java.lang.String.instancehelper_substring(str1, num + 1);
				str1 = java.lang.String.instancehelper_substring(str1, 0, num);
				if ((num = java.lang.String.instancehelper_indexOf(str2, 58)) >= 0)
				{
					str3 = java.lang.String.instancehelper_substring(str2, num + 1);
					str2 = java.lang.String.instancehelper_substring(str2, 0, num);
				}
			}
			return new EmailAddressParsedResult(new string[] { str1 }, (string[])null, (string[])null, str2, str3);
		}

		[ModifiersAttribute(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[LineNumberTableAttribute((ushort)27)]
		public global::com.google.zxing.client.result.ParsedResult __n9de4c0405c89a82c5d7b08d8(global::com.google.zxing.Result r)
		{
			return parse(r);
		}

    }

}
