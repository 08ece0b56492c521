/*
 * Finds color names defined in both an imported theme and a master theme whose color values
 * differ, and gives each such imported color a new name that the master map lacks. Theme color
 * references on cells, paragraphs and characters are then rewritten to those new names. Resolution
 * is lazy: getResolvedColors and getRenamedColorName run resolveColors on first use, and every
 * remap method reaches it through getRemapColorProperty. The remap methods leave an element
 * untouched when none of its colors was renamed.
 */
using java.lang;
using java.util;
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.table;

namespace net.obteren.xmlreport.xsnv
{
	public class ThemeConflictResolver : Object
	{
		/// <summary>
		/// The master color map is the name space that new names must avoid, while the import map
		/// supplies the colors checked for conflicts.
		/// </summary>
		private Theme masterTheme;
		private Theme importTheme;
		//Map<String, RgbColor> - color 
		private Map resolvedColors;
		//Map<String, String>
		private Map renamedColors;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			44,104,134
		})]
		public virtual string getRenamedColorName(string colorName)
		{
			// resolvedColors doubles as the done flag: null means renamedColors has not been
			// filled yet.
			if (resolvedColors == null)
			{
				resolveColors();
			}
			// Returns null for any name that was not renamed; keys have every "a:" removed, so a
			// prefixed name finds nothing.
			return (string)renamedColors.get(colorName);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,167,104,103,103,107
		})]
		public ThemeConflictResolver(Theme importTheme, Theme masterTheme)
		{
			this.importTheme = importTheme;
			this.masterTheme = masterTheme;
			// Only renamedColors is created here; resolvedColors stays null so that resolution
			// waits for first use.
			renamedColors = new HashMap();
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,174,104,134
		})]
		public virtual Map getResolvedColors()
		{
			if (resolvedColors == null)
			{
				resolveColors();
			}
			return resolvedColors;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			19,103,103,102,109,109,102,104,
			110,104,130,185
		})]
		public virtual void remapElementBackground(ElementCell element)
		{
			// Works from the calculated background rather than the cell's own setting, so a cell
			// with no background of its own can still gain remapped colors.
			ElementCellProps elementCellProps = element.getProps();
			Background background = elementCellProps.getCalculatedBackground();
			if (background != null)
			{
				ColorProperty colorProperty = remapColorProp(background.getColorPattern());
				ColorProperty colorProperty2 = remapColorProp(background.getColorBackground());
				// A null from remapColorProp means no change, so the cell is rewritten only when
				// at least one of the two colors was renamed.
				if (colorProperty != null || colorProperty2 != null)
				{
					// Without an own background, the calculated one is copied with the new colors
					// and set on the cell; otherwise the cell's own background is the base of the
					// copy.
					if (elementCellProps.getBackground() == null)
					{
						Background background2 = background.dupWithOverrides(colorProperty, colorProperty2, null, null, null, null);
						elementCellProps.setBackground(background2);
					}
					else
					{
						elementCellProps.setBackground(elementCellProps.getBackground().dupWithOverrides(colorProperty, colorProperty2, null, null, null, null));
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			2,103,103,102,109,109,102,104,
			110,104,130,185
		})]
		public virtual void remapElementBackground(ElementPara element)
		{
			ElementParaProps elementParaProps = element.getProps();
			Background background = elementParaProps.getCalculatedBackground();
			if (background != null)
			{
				ColorProperty colorProperty = remapColorProp(background.getColorPattern());
				ColorProperty colorProperty2 = remapColorProp(background.getColorBackground());
				if (colorProperty != null || colorProperty2 != null)
				{
					if (elementParaProps.getBackground() == null)
					{
						Background background2 = background.dupWithOverrides(colorProperty, colorProperty2, null, null, null, null);
						elementParaProps.setBackground(background2);
					}
					else
					{
						elementParaProps.setBackground(elementParaProps.getBackground().dupWithOverrides(colorProperty, colorProperty2, null, null, null, null));
					}
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,181,104,109,99,135,104,114,
			114,102,153
		})]
		public virtual void remapElementColors(ElementChar element)
		{
			ColorProperty colorProperty;
			// Foreground and background are remapped independently, and only the element's own
			// background is read, not a calculated one.
			if (element.getForeColor() != null)
			{
				colorProperty = remapColorProp(element.getForeColor());
				if (colorProperty != null)
				{
					element.setForeColor(colorProperty);
				}
			}
			if (element.getBackground() != null)
			{
				colorProperty = remapColorProp(element.getBackground().getColorPattern());
				ColorProperty colorProperty2 = remapColorProp(element.getBackground().getColorBackground());
				if (colorProperty != null || colorProperty2 != null)
				{
					element.setBackground(element.getBackground().dupWithOverrides(colorProperty, colorProperty2, null, null, null, null));
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			51,107,108,140,103,127,0,116,
			142,122,116,181,127,38,159,40,
			101
		})]
		private void resolveColors()
		{
			// Example: master maps "a:accent1" to one color and import maps it to another; if
			// master lacks "a:accent1-0", resolvedColors gets "a:accent1-0" with the import color
			// and renamedColors gets "accent1" to "accent1-0".
			resolvedColors = new HashMap();
			Map masterClrMap = masterTheme.getThemeClrMap();
			Map importClrMap = importTheme.getThemeClrMap();
			java.util.Set set = importClrMap.entrySet();
			java.util.Iterator iterator = set.iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				RgbColor masterColor = (RgbColor)masterClrMap.get(entry.getKey());
				RgbColor importColor = (RgbColor)entry.getValue();
				// Names absent from the master map, or holding the same color in both, go into
				// neither map and keep their names.
				if (masterColor != null && masterColor.getColor() != importColor.getColor())
				{
					string text = renameConflictingColor((string)entry.getKey());
					resolvedColors.put(text, entry.getValue());
					renamedColors.put(((string)entry.getKey()).Replace("a:", ""), text.Replace("a:", ""));
				}
			}
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			37,104,113,98
		})]
		private ColorProperty remapColorProp(ColorProperty colorProp)
		{
			string remapColorProperty = getRemapColorProperty(colorProp);
			// Null means leave the property as is; this covers a null colorProp too, since
			// getRemapColorProperty returns null and the || stops before colorProp is read.
			if (remapColorProperty == null || String.instancehelper_equals(remapColorProperty, colorProp.getThemeColor()))
			{
				return null;
			}
			return colorProp.dupWithOverrides(null, remapColorProperty, null, null);
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			84,99,130,104,109,113,130
		})]
		private string getRemapColorProperty(ColorProperty cp)
		{
			if (cp == null)
			{
				return null;
			}
			// Only theme color references are remapped, and asking for the renamed name triggers
			// the lazy resolution.
			if (cp.getThemeColor() != null)
			{
				string renamedColorName = getRenamedColorName(cp.getThemeColor());
				if (renamedColorName != null && !String.instancehelper_equals(renamedColorName, cp.getThemeColor()))
				{
					return renamedColorName;
				}
			}
			return null;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			72,98,98,115,126,166
		})]
		private string renameConflictingColor(string colorName)
		{
			string text = colorName;
			int suffix = 0;
			// The suffix is always appended to the original name, trying -0, -1 and so on until
			// the master map lacks it; resolveColors calls this only for names the master has, so
			// the loop runs at least once.
			while (masterTheme.getThemeClrMap().containsKey(text))
			{
				text = String.format("%s-%d", new object[2]
				{
					colorName,
					Integer.valueOf(suffix)
				});
				suffix++;
			}
			return text;
		}
	}
}
