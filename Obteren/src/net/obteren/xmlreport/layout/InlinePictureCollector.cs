using System;

namespace net.obteren.xmlreport.layout
{
	using Element = net.obteren.document.element.Element;
	using ElementBlock = net.obteren.document.element.ElementBlock;
	using ElementBreak = net.obteren.document.element.ElementBreak;
	using ElementLine = net.obteren.document.element.ElementLine;
	using WrapProperty = net.obteren.document.element.drawing.WrapProperty;

	internal sealed class InlinePictureCollector : java.lang.Object
	{
		private InlinePictureCollector()
		{
		}

		/// <summary>
		/// Collect the pictures on a single text line.
		/// </summary>
		/// <param name="storyRun"> the passed in story run to process on </param>
		/// <param name="index"> index within the story run to check </param>
		/// <param name="inlinePict"> list containing the pictures; to be emptied by the method </param>
		internal static void collectThisLine(java.lang.Iterable storyRun, int index, java.util.List inlinePict)
		{
			// Clearing first means pictures from an earlier call never leak in; on an empty story
			// run the list comes back empty.
			inlinePict.clear();

			// index is within the first picture, thus the other pictures on this line should be reported as well
			var rerun = false;
			for (var iterator = storyRun.iterator(); iterator.hasNext();)
			{
				var element = (Element) iterator.next();
				// The target may be any element of its line, so collection cannot stop here; the
				// line's remaining pictures still follow.
				if (element.getReferenceId() == index)
				{
					rerun = true;
				}

				if ((element is ElementLine) || (element is ElementBreak))
				{
					// We are done looking for inline pictures if we reach end of line
					// with the seeked index or reach line break where line with the
					// seeked index has not ended yet.
					if (rerun)
					{
						// Stopping keeps exactly the pictures gathered since the previous line
						// end; if the index is never found, only those after the last line end
						// remain.
						break;
					}
					// Pictures before a line end that lacks the index belong to another line.
					inlinePict.clear();
				}
				else if (element is ElementBlock)
				{
					var elementBlock = (ElementBlock) element;
					if (elementBlock.getWrap().getType() == WrapProperty.TYPE_INLINE)
					{
						inlinePict.add(elementBlock);
					}
				}
			}
		}
	}

}
