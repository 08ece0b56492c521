/*
 * Gathers a word-package NumberFormatProperty, an int[] numPos, IntProperty and BoolProperty
 * wrappers, a HorzAlignProperty, paragraph props, bullet and style strings, flags and a ParaList
 * parent link. Nothing is allocated, so every reference, numPos included, begins null and must be
 * assigned before it is read.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;
using net.obteren.document.element;
using net.obteren.document.element.word;

namespace net.obteren.document.atweb
{
	public class ParaSubListFields : Object
	{
		public Integer templateId;

		public net.obteren.document.element.word.NumberFormatProperty numFmt;

		public int[] numPos;

		public IntProperty startAt;

		public IntProperty lvlRestart;

		public string bullet;

		public BoolProperty isLegal;

		public Boolean used;

		public Integer level;

		public net.obteren.document.element.ElementParaProps paraProps;

		public HorzAlignProperty align;

		public IntProperty suffix;

		public string style;

		public Boolean powerPointList;

		public ParaList parent;

		[LineNumberTable(3)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ParaSubListFields()
		{
		}
	}
}
