/*
 * Hands out relationship ids of the form "rId" plus a counter for one worksheet and for its
 * drawing, and renames repeated shape and OLE ids among the sheet's embedded objects. Ids already
 * in use are meant to be registered first through the add methods, so that the generators skip
 * them. normalize_rIdValues then gives each picture one new sheet id and each OLE object two.
 * Separate counters and maps keep the sheet and drawing id spaces apart.
 */
namespace net.obteren.format.xlsx
{
	
	public partial class XlsxOutputBuilder
	{
		internal partial class SheetRidMaps : java.lang.Object, OpenXmlOutputBuilder.IReferenceId
		{
			public virtual string getRId()
			{
				string text;
				// The counter moves forward on every try, so with "rId1" taken the loop returns
				// "rId2". The returned id is stored, so later calls skip it too.
				do
				{
					text = new java.lang.StringBuilder().append("rId").append(rIdNumDrawing++).toString();
				}
				while (rIdMapDrawing.containsKey(text));
				rIdMapDrawing.put(text, "");
				return text;
			}

			public virtual void normalize_rIdValues()
			{
				java.util.Iterator iterator = this.listPictures.iterator();
				while (iterator.hasNext())
				{
					net.obteren.document.element.ElementPict pict = (net.obteren.document.element.ElementPict)iterator.next();
					pict.setId(this.nextSheet_rId());
				}
				iterator = this.listOleObjects.iterator();
				while (iterator.hasNext())
				{
					net.obteren.document.element.ElementObject oleObject = (net.obteren.document.element.ElementObject)iterator.next();
					oleObject.setId(this.nextSheet_rId());
					// Ids are taken in turn, so if "rId1" and "rId2" are in use, an object gets
					// "rId3" as its id and "rId4" as its OLE id.
					oleObject.setOleId(this.nextSheet_rId());
				}
			}

			internal void normalizeShapeIds()
			{
				java.util.HashMap map = new java.util.HashMap();
				java.util.Iterator iterator = this.listOleObjects.iterator();
				while (iterator.hasNext())
				{
					net.obteren.document.element.ElementObject oleObject = (net.obteren.document.element.ElementObject)iterator.next();
					// The first occurrence of a shape id is kept. Only later repeats are renamed
					// through createUniqueID, with the map holding every id seen so far.
					if (!map.containsKey(oleObject.getShapeId()))
					{
						map.put(oleObject.getShapeId(), oleObject.getShapeId());
						continue;
					}
					string uniqueId = net.obteren.document.element.ElementObject.createUniqueID(map, oleObject.getShapeId());
					oleObject.setShapeId(uniqueId);
					map.put(uniqueId, uniqueId);
				}
			}

			internal void normalizeObjectIds()
			{
				java.util.HashMap map = new java.util.HashMap();
				java.util.Iterator iterator = this.listOleObjects.iterator();
				while (iterator.hasNext())
				{
					net.obteren.document.element.ElementObject oleObject = (net.obteren.document.element.ElementObject)iterator.next();
					// This is the same first-wins renaming as for shape ids, applied to OLE ids.
					if (!map.containsKey(oleObject.getOleId()))
					{
						map.put(oleObject.getOleId(), oleObject.getOleId());
						continue;
					}
					string uniqueId = net.obteren.document.element.ElementObject.createUniqueID(map, oleObject.getOleId());
					oleObject.setOleId(uniqueId);
					map.put(uniqueId, uniqueId);
				}
			}

			internal void addDrawing_rId(string rId)
			{
				// Null or empty ids are ignored rather than stored.
				if (rId == null || rId.Length == 0)
				{
					return;
				}
				this.rIdMapDrawing.put(rId, "");
			}

			internal void addSheet_rId(string rId)
			{
				if (rId == null || rId.Length == 0)
				{
					return;
				}
				this.rIdMapSheet.put(rId, "");
			}

			internal string nextSheet_rId()
			{
				string text;
				do
				{
					text = new java.lang.StringBuilder().append("rId").append(rIdNumSheet++).toString();
				}
				while (this.rIdMapSheet.containsKey(text));
				this.rIdMapSheet.put(text, "");
				return text;
			}

			internal SheetRidMaps(XlsxOutputBuilder builder)
			{
				this.builder = builder;
				this.mapObjectIds = new java.util.HashMap();
				// Both counters start at 1, so the first id tried is "rId1".
				this.rIdNumDrawing = 1;
				this.rIdNumSheet = 1;
				this.rIdMapSheet = new java.util.HashMap();
				this.rIdMapDrawing = new java.util.HashMap();
				this.listDrawings = new java.util.ArrayList();
				this.listPictures = new java.util.ArrayList();
				this.listOleObjects = new java.util.ArrayList();
			}
		}
	}
}
