/*
 * Builds a content-control element for each sdt element. On start it switches to sdtMap, pushes
 * empty slots onto sdtPrText and sdtEndPrText for the property XML that the sdtPr and sdtEndPr
 * handlers capture, saves the content-control and paragraph states, and gives the nested content a
 * fresh ListBody. It also picks a mode from where the control sits. On end it takes those slots,
 * builds a tagged or plain control, restores the outer state, and places the control in the outer
 * body or the last cell of the current row.
 */
using net.obteren.document;
using net.obteren.document.element;
using net.obteren.document.element.content_control;
using net.obteren.document.element.table;
using net.obteren.env;


namespace net.obteren.format.wordml
{
	public partial class WordMLParser
	{
		internal class sdtControl : WordMLControl
		{
			internal sdtControl(SyntheticAccess unused) : this()
			{
			}

			private sdtControl() : base(null)
			{
			}

			internal override void startElement(WordMLParser parser, string s, OfficeMLParserBase.OfficeMLAttributes attrs)
			{
				parser.curControl = sdtMap;
				// Each nesting level gets one null slot; the property handlers overwrite the last
				// slot and endElement removes it, so nested controls keep separate text.
				parser.sdtPrText.add(null);
				parser.sdtEndPrText.add(null);
				ElementPara elementPara = parser.getCurParaStatus().paraOn;
				// inRun is 1 when a paragraph is open and the current body is that paragraph's own
				// body, so the control sits among its runs.
				int inRun = ((elementPara == null || parser.getCurParaStatus().bodyOn != elementPara.getElementBody()) ? 0 : 1);
				parser.pushSdtStatus(parser.sdtStatus);
				parser.pushParaStatus(parser.getCurParaStatus());
				parser.getCurParaStatus().bodyOn = new ListBody();
				// Inside a run gives mode 1; otherwise an open cell gives 3, else 2.
				if (inRun != 0)
				{
					parser.sdtStatus.mode = 1;
				}
				else if (parser.getCurParaStatus().cellOn != null)
				{
					parser.sdtStatus.mode = 3;
				}
				else
				{
					parser.sdtStatus.mode = 2;
				}
				parser.getCurParaStatus().mode = 3;
			}

			internal override void endElement(WordMLParser parser, string s)
			{
				int sdtMode = parser.sdtStatus.mode;
				// The element mode is 2 for a run-level control and 3 for any other, so sdtMode 3
				// (cell) gives 3.
				int mode = sdtMode != 1 ? 3 : 2;
				ElementContentControlBase elementContentControlBase;
				// A tagged control is built from the captured text only, while the factory also
				// receives the multi-line flag and the body collected inside the control.
				if (parser.sdtTagOn != null)
				{
					var text = (string) parser.sdtPrText.remove(parser.sdtPrText.size() - 1);
					var endText = (string) parser.sdtEndPrText.remove(parser.sdtEndPrText.size() - 1);
					elementContentControlBase = new ElementContentControlTag(mode, text, endText);
					((ElementContentControlTag) elementContentControlBase).setTag(parser.sdtTagOn);
				}
				else
				{
					bool multiLine = parser.sdtStatus.multiLine;
					var text = (string) parser.sdtPrText.remove(parser.sdtPrText.size() - 1);
					var endText = (string) parser.sdtEndPrText.remove(parser.sdtEndPrText.size() - 1);
					elementContentControlBase = ElementContentControl.factory(mode, multiLine, text, endText, parser.getCurParaStatus().bodyOn);
				}
				// The row is read only for cell controls, and only while the nested state is still
				// current.
				ElementRow elementRow = (sdtMode != 3) ? null : parser.getCurParaStatus().rowOn;
				// Uses the open run's formatting, or the paragraph's character formatting when no
				// run is open.
				ElementChar elementChar = ((parser.getCurParaStatus().charOn == null) ? parser.getCurParaStatus().charPara : parser.getCurParaStatus().charOn);
				ElementPara p = null;
				ListBody elementBody;
				// The last paragraph is taken before popParaStatus, since ending the paragraph can
				// change the body it is read from.
				if (parser.sdtStatus.mode == 3)
				{
					elementBody = parser.getCurParaStatus().bodyOn;
					if (elementBody != null && elementBody.size() > 0 && elementBody.getLast() is ElementPara)
					{
						p = (ElementPara) elementBody.getLast();
					}
				}
				if (parser.sdtStatus.mode == 2)
				{
					elementContentControlBase.setPara(parser.getCurParaStatus().paraOn);
				}
				// The paragraph state and the content-control state pushed at the start are popped;
				// the fallback lookup below reads the body they were pushed over.
				parser.popParaStatus();
				parser.endRun();
				// If the control's own body did not end in a paragraph, the last paragraph of the
				// restored outer body is used.
				if (p == null)
				{
					elementBody = parser.getCurParaStatus().bodyOn;
					if (elementBody != null && elementBody.size() > 0 && elementBody.getLast() is ElementPara)
					{
						p = (ElementPara) elementBody.getLast();
					}
				}
				elementBody = parser.getCurParaStatus().bodyOn;
				switch (sdtMode)
				{
				case 2:
					elementBody.add(elementContentControlBase);
					break;
				case 3:
					// A cell control with no current row calls TRAP.trap and is not added here.
					if (elementRow == null)
					{
						TRAP.trap();
					}
					else if (p == null)
					{
						elementContentControlBase.setCharFormatting(elementChar);
						elementRow.getLastCell().addBody(elementContentControlBase);
					}
					else
					{
						// The control is wrapped in a duplicate of that paragraph, seeded with a
						// copy of its first element, which the cast requires to be an ElementChar.
						ElementPara cellPara = p.duplicate(1, 0);
						cellPara.getElementBody().add(new ElementChar((ElementChar) p.getElementBody().getFirst()));
						cellPara.getElementBody().add(elementContentControlBase);
						elementRow.getLastCell().addBody(cellPara);
					}
					break;
				default:
					// A trailing ElementChar in the outer body is replaced by a duplicate of the
					// captured formatting, so exactly one formatting element precedes the control.
					if (elementBody.size() > 0 && elementBody.getLast() != null && elementBody.getLast() is ElementChar && elementChar != null)
					{
						elementBody.removeLast();
					}
					if (elementChar != null)
					{
						elementBody.add(elementChar.duplicate(1, 0));
					}
					if (elementContentControlBase is IElementBody)
					{
						ListBody controlBody = ((IElementBody) elementContentControlBase).getElementBody();
						// A body holding exactly one paragraph is unwrapped, so [para{char, text}]
						// becomes [char, text].
						if (controlBody.size() == 1 && controlBody.getFirst() is ElementPara)
						{
							ElementPara elementPara = (ElementPara) controlBody.removeFirst();
							controlBody.addAll(elementPara.getElementBody());
						}
					}
					elementBody.add(elementContentControlBase);
					break;
				}
				// It is cleared after every control, so an enclosing control that ends later sees
				// no tag unless one is set again.
				parser.sdtTagOn = null;
			}
		}
	}
}
