using System.ComponentModel;
using System.Runtime.Serialization;
using IKVM.Attributes;
using java.io;
using java.lang;
using net.obteren.document.element.drawing;
using net.obteren.env.image;
using net.obteren.env.xml;
using net.obteren.format.htm;
using net.obteren.format.pptx;
using net.obteren.tags;
using net.obteren.util;

namespace net.obteren.document.element
{
	/// <summary>
	/// A picture. The image bytes are held once in the document header's picture cache; the
	/// element holds the index into it, the picture's size in pixels, how it is shown (extent,
	/// crop, scale, flips, stretch) and the tag that produced it, if any. Sizes are in twips.
	/// </summary>
	[System.Serializable]
	public class ElementPict : ElementBlock, IElementWithTag
	{
		// The bitmap types (as HtmlImage numbers them).
		public const int TYPE_UNKNOWN = 0;
		public const int TYPE_PNG = 1;
		public const int TYPE_JPEG = 2;

		// Pixels per inch assumed for a bitmap whose header gives none.
		private const int DEFAULT_DPI = 96;

		protected internal float xScale;
		protected internal float yScale;
		protected internal EdgeProperty crop;
		protected internal int cropMode;
		protected internal StringProperty spPr;
		protected internal int image;
		protected internal string rId;
		protected internal int num;
		protected internal string name;
		protected internal string description;
		// The size of the bitmap in pixels.
		protected internal int xExt;
		protected internal int yExt;
		protected internal bool legit;
		protected internal bool linkedPicture;
		protected internal ShapeTree spTree;
		protected internal TinyDocument svg;
		protected internal byte[] pdf;
		protected internal BaseTag tag;
		protected internal bool populated;
		protected internal bool sizeToFit;
		protected internal Boolean flipH;
		protected internal Boolean flipV;
		protected internal bool watermark;
		protected internal bool decorative;
		protected internal bool unshiftTextboxParent;
		protected internal ElementStretch stretch;
		// The cells and the offset in the end cell a spreadsheet picture is anchored to.
		public PointInt cellFrom;
		public PointInt cellTo;
		public PointInt offsetTo;

		/// <summary>Class initialisation (the IKVM static-init hook callers trigger).</summary>
		public static void __clinit()
		{
		}

		public ElementPict()
		{
			xScale = 1f;
			yScale = 1f;
			crop = new EdgeProperty();
			spPr = new StringProperty();
			image = -1;
			legit = true;
		}

		/// <summary>A copy of src (the block state deep copied with deepCopy); the image itself is shared through its index.</summary>
		public ElementPict(ElementPict src, bool deepCopy) : base(src, deepCopy)
		{
			xScale = src.xScale;
			yScale = src.yScale;
			crop = src.crop == null ? null : new EdgeProperty(src.crop);
			cropMode = src.cropMode;
			spPr = new StringProperty(src.spPr);
			image = src.image;
			rId = src.rId;
			num = src.num;
			name = src.name;
			description = src.description;
			xExt = src.xExt;
			yExt = src.yExt;
			legit = src.legit;
			linkedPicture = src.linkedPicture;
			spTree = src.spTree;
			svg = src.svg;
			pdf = src.pdf;
			tag = src.tag;
			populated = src.populated;
			sizeToFit = src.sizeToFit;
			flipH = src.flipH;
			flipV = src.flipV;
			watermark = src.watermark;
			decorative = src.decorative;
			unshiftTextboxParent = src.unshiftTextboxParent;
			stretch = src.stretch;
			cellFrom = src.cellFrom;
			cellTo = src.cellTo;
			offsetTo = src.offsetTo;
		}

		protected internal ElementPict(atweb.ElementPictFields fields) : this()
		{
			if (fields.crop != null)
				crop = fields.crop;
			if (fields.spPr != null)
				spPr = fields.spPr;
			if (fields.image != null)
				image = fields.image.intValue();
			rId = fields.rId;
			if (fields.num != null)
				num = fields.num.intValue();
			name = fields.name;
			if (fields.xExt != null)
				xExt = fields.xExt.intValue();
			if (fields.yExt != null)
				yExt = fields.yExt.intValue();
			if (fields.legit != null)
				legit = fields.legit.booleanValue();
			spTree = fields.spTree;
			svg = fields.svg;
			pdf = fields.pdf;
			tag = fields.tag;
			if (fields.populated != null)
				populated = fields.populated.booleanValue();
			if (fields.sizeToFit != null)
				sizeToFit = fields.sizeToFit.booleanValue();
		}

		/// <summary>A picture of the bitmap read from inp, at its own size.</summary>
		public ElementPict(DocHeader hdr, InputStream inp, int bitmapType) : this(hdr, inp, (BaseTag)null, bitmapType)
		{
		}

		/// <summary>
		/// A picture of the bitmap read from inp (of the type bitmapType, or found from its bytes
		/// when 0), added to the header's pictures and shown at its own size.
		/// </summary>
		public ElementPict(DocHeader hdr, InputStream inp, BaseTag tag, int bitmapType) : this()
		{
			this.tag = tag;
			loadImage(hdr, inp, bitmapType);
			setExtent(new ExtentProperty(Integer.valueOf(pixelsToTwips(xExt, imageDpiX)), Integer.valueOf(pixelsToTwips(yExt, imageDpiY))));
			// A picture at its own size is shrunk by the layout if it is wider than its column.
			sizeToFit = true;
		}

		/// <summary>
		/// A picture of the bitmap read from inp that takes the place of the template picture:
		/// its position, wrapping and tag are the template's, and its size follows the tag's
		/// image-size and image-crop settings.
		/// </summary>
		public ElementPict(DocHeader hdr, InputStream inp, ElementPict template, int bitmapType) : this(template, true)
		{
			linkedPicture = template.image >= 0 && template.image < hdr.getNumPictures() && hdr.getPicture(template.image).isLink();
			crop = new EdgeProperty();
			stretch = null;
			svg = null;
			pdf = null;
			xScale = 1f;
			yScale = 1f;
			loadImage(hdr, inp, bitmapType);
			sizeFromTemplate(template.getExtent());
		}

		public ElementPict(DocHeader hdr, InputStream inp, ElementPict template, string bitmapType) : this(hdr, inp, template, HtmlImage.stringToTypeNoError(bitmapType == null ? "" : bitmapType))
		{
		}

		/// <summary>
		/// The picture an import tag brings in: in place of the tag's template picture when it
		/// has one, else at the bitmap's own size. name is the imported file's name, whose
		/// extension gives the bitmap type.
		/// </summary>
		public static ElementPict addToOrCreateElementPict(ImportTag tag, DocHeader hdr, InputStream inp, string name)
		{
			int type = HtmlImage.stringToTypeNoError(name == null ? "" : name);
			if (tag.getData() is ElementPict)
			{
				return new ElementPict(hdr, inp, (ElementPict)tag.getData(), type);
			}
			return new ElementPict(hdr, inp, tag, type);
		}

		[System.NonSerialized]
		private int imageDpiX = DEFAULT_DPI;
		[System.NonSerialized]
		private int imageDpiY = DEFAULT_DPI;

		private static int pixelsToTwips(int pixels, int dpi)
		{
			return (int)(pixels * 1440L / (dpi > 0 ? dpi : DEFAULT_DPI));
		}

		// Reads the bitmap, adds it to the header's pictures and takes its size in pixels.
		private void loadImage(DocHeader hdr, InputStream inp, int bitmapType)
		{
			ByteArrayOutputStream bytes = new ByteArrayOutputStream();
			byte[] buf = new byte[8192];
			int len;
			while ((len = inp.read(buf)) > 0)
			{
				bytes.write(buf, 0, len);
			}
			byte[] data = bytes.toByteArray();
			ImageInfo info = ImageHandler.readBitmapHeader(data, bitmapType, DEFAULT_DPI, DEFAULT_DPI);
			if (bitmapType == TYPE_UNKNOWN)
			{
				bitmapType = info.getFormat();
			}
			image = hdr.addPicture(null, bitmapType, data, false);
			// A chart drawn as a PDF page or as SVG is kept so too, for the outputs that place it as it is.
			if (bitmapType == HtmlImage.RENDER_PDF)
				pdf = data;
			else if (bitmapType == HtmlImage.RENDER_SVG)
				svg = TinyDocument.load(new ByteArrayInputStream(data));
			xExt = info.getSizeX();
			yExt = info.getSizeY();
			imageDpiX = info.getDpiX() > 0 ? info.getDpiX() : DEFAULT_DPI;
			imageDpiY = info.getDpiY() > 0 ? info.getDpiY() : DEFAULT_DPI;
		}

		private string getImageSizeMode()
		{
			if (tag != null && tag.containsAttribute(BaseTag.PROP_IMAGE_SIZE))
			{
				return tag.getAttribute(BaseTag.PROP_IMAGE_SIZE);
			}
			return BaseTag.IMAGE_SIZE_SPECIFIED;
		}

		// Sizes the new bitmap against the template's extent: the bitmap's own size, the
		// template's size (stretched, or fitted or filled and cropped by image-crop), or one
		// side of the template with the other keeping the bitmap's proportions.
		private void sizeFromTemplate(ExtentProperty templateExtent)
		{
			int naturalWidth = pixelsToTwips(xExt, imageDpiX);
			int naturalHeight = pixelsToTwips(yExt, imageDpiY);
			int width = templateExtent == null ? naturalWidth : templateExtent.getWidth();
			int height = templateExtent == null ? naturalHeight : templateExtent.getHeight();
			string mode = getImageSizeMode();
			if (naturalWidth <= 0 || naturalHeight <= 0)
			{
				// No size of its own (a picture its renderer draws, SVG or PDF): the template's size stays.
			}
			else if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_BITMAP, mode))
			{
				width = naturalWidth;
				height = naturalHeight;
				sizeToFit = true;
			}
			else if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_WIDTH, mode))
			{
				height = (int)((long)naturalHeight * width / naturalWidth);
			}
			else if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_HEIGHT, mode))
			{
				width = (int)((long)naturalWidth * height / naturalHeight);
			}
			else if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_SPECIFIED, mode) && tag != null && tag.containsAttribute(BaseTag.PROP_IMAGE_CROP))
			{
				string cropKind = tag.getAttribute(BaseTag.PROP_IMAGE_CROP);
				double scaleX = (double)width / naturalWidth;
				double scaleY = (double)height / naturalHeight;
				if (String.instancehelper_equals(BaseTag.IMAGE_CROP_FIT, cropKind))
				{
					double scale = System.Math.Min(scaleX, scaleY);
					width = (int)(naturalWidth * scale + 0.5);
					height = (int)(naturalHeight * scale + 0.5);
				}
				else if (String.instancehelper_equals(BaseTag.IMAGE_CROP_FILL, cropKind))
				{
					// Scaled to cover the box; what falls outside it is cropped evenly from both sides.
					double scale = System.Math.Max(scaleX, scaleY);
					int overX = (int)(naturalWidth * scale + 0.5) - width;
					int overY = (int)(naturalHeight * scale + 0.5) - height;
					crop = new EdgeProperty(Integer.valueOf(overX / 2), Integer.valueOf(overY / 2), Integer.valueOf(overX - overX / 2), Integer.valueOf(overY - overY / 2));
				}
			}
			setExtent(new ExtentProperty(Integer.valueOf(width), Integer.valueOf(height)));
		}

		/// <summary>
		/// Sizes the picture to the space the layout has for it, for the image-size settings
		/// that depend on it: fill-width takes the available width, container fits the picture
		/// in the available width and height; both keep its proportions.
		/// </summary>
		public virtual void adjustForSizeAndCrop(int availableHeight, int availableWidth)
		{
			string mode = getImageSizeMode();
			int width = getExtent().getWidth();
			int height = getExtent().getHeight();
			if (width <= 0 || height <= 0)
			{
				return;
			}
			double scale;
			if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_FILL, mode))
			{
				scale = (double)availableWidth / width;
			}
			else if (String.instancehelper_equals(BaseTag.IMAGE_SIZE_CONTAINER, mode))
			{
				scale = System.Math.Min((double)availableWidth / width, (double)availableHeight / height);
			}
			else
			{
				return;
			}
			setExtent(new ExtentProperty(Integer.valueOf((int)(width * scale + 0.5)), Integer.valueOf((int)(height * scale + 0.5))));
		}

		/// <summary>
		/// The picture's bitmap as it is shown: cropped and flipped as set. Null when the picture
		/// has no bitmap in the header.
		/// </summary>
		public virtual FullImage getTransformedImage(DocHeader hdr)
		{
			if (image < 0 || image >= hdr.getNumPictures())
			{
				return null;
			}
			DocHeader.PictData pict = hdr.getPicture(image);
			byte[] data = pict.getData();
			if (data == null)
			{
				return null;
			}
			bool flipX = flipH != null && flipH.booleanValue();
			bool flipY = flipV != null && flipV.booleanValue();
			bool cropped = crop != null && crop.isNotZero();
			if (!cropped && !flipX && !flipY)
			{
				return new FullImage(ImageHandler.readBitmapHeader(data, pict.getBitmapType(), DEFAULT_DPI, DEFAULT_DPI), data);
			}
			// The crop is in twips of the shown picture; the bitmap is cropped in its own pixels.
			int left = 0, top = 0, right = 0, bottom = 0;
			if (cropped)
			{
				int fullWidth = getExtent().getWidth() + crop.getLeft() + crop.getRight();
				int fullHeight = getExtent().getHeight() + crop.getTop() + crop.getBottom();
				if (fullWidth > 0 && fullHeight > 0)
				{
					left = (int)((long)crop.getLeft() * xExt / fullWidth);
					right = (int)((long)crop.getRight() * xExt / fullWidth);
					top = (int)((long)crop.getTop() * yExt / fullHeight);
					bottom = (int)((long)crop.getBottom() * yExt / fullHeight);
				}
			}
			return ImageHandler.transformBitmap(data, pict.getBitmapType(), 1f, 1f, left, top, right, bottom, flipX, flipY, 0);
		}

		public virtual ElementPict duplicate(int copyProps, int copyBody)
		{
			return new ElementPict(this, copyBody != 0);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		[Modifiers(Modifiers.Public | Modifiers.Synthetic | Modifiers.Bridge)]
		public override Element __nc300ce21ddeb9bdf232e1829(int i1, int i2)
		{
			return duplicate(i1, i2);
		}

		public override int getType()
		{
			return TYPE_PICT;
		}

		public virtual int getImageIndex()
		{
			return image;
		}

		public virtual void setImageIndex(int image)
		{
			this.image = image;
		}

		public virtual int getPixelWidth()
		{
			return xExt;
		}

		public virtual void setPixelWidth(int pixels)
		{
			xExt = pixels;
		}

		public virtual int getPixelHeight()
		{
			return yExt;
		}

		public virtual void setPixelHeight(int pixels)
		{
			yExt = pixels;
		}

		public virtual float getxScale()
		{
			return xScale;
		}

		public virtual void setxScale(float scale)
		{
			xScale = scale;
		}

		public virtual float getyScale()
		{
			return yScale;
		}

		public virtual void setyScale(float scale)
		{
			yScale = scale;
		}

		public virtual EdgeProperty getCrop()
		{
			return crop;
		}

		public virtual void setCrop(EdgeProperty crop)
		{
			this.crop = crop;
		}

		/// <summary>
		/// Sets the crop of each edge in twips; a null edge is not cropped.
		/// </summary>
		public virtual void setCrop(Integer left, Integer top, Integer right, Integer bottom)
		{
			crop = new EdgeProperty(left, top, right, bottom);
		}

		public virtual void setCropMode(int mode)
		{
			cropMode = mode;
		}

		public virtual StringProperty getSpPr()
		{
			return spPr;
		}

		public virtual string getId()
		{
			return rId;
		}

		public virtual void setId(string id)
		{
			rId = id;
		}

		public virtual int getNum()
		{
			return num;
		}

		public virtual void setNum(int num)
		{
			this.num = num;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual void setName(string name)
		{
			this.name = name;
		}

		public virtual string getDescription()
		{
			return description;
		}

		public virtual void setDescription(string description)
		{
			this.description = description;
		}

		public virtual bool isLegit()
		{
			return legit;
		}

		public virtual void setLegit(bool legit)
		{
			this.legit = legit;
		}

		public virtual bool isLinkedPicture()
		{
			return linkedPicture;
		}

		public virtual ShapeTree getSpTree()
		{
			return spTree;
		}

		public virtual void setSpTree(ShapeTree spTree)
		{
			this.spTree = spTree;
		}

		public virtual TinyDocument getSvg()
		{
			return svg;
		}

		public virtual byte[] getPdf()
		{
			return pdf;
		}

		public virtual BaseTag getTag()
		{
			return tag;
		}

		public virtual void setTag(BaseTag tag)
		{
			this.tag = tag;
		}

		public virtual bool isPopulated()
		{
			return populated;
		}

		public virtual void setPopulated(bool populated)
		{
			this.populated = populated;
		}

		public virtual bool getSizeToFit()
		{
			return sizeToFit;
		}

		public virtual Boolean getFlipH()
		{
			return flipH;
		}

		public virtual void setFlipH(Boolean flip)
		{
			flipH = flip;
		}

		public virtual Boolean getFlipV()
		{
			return flipV;
		}

		public virtual void setFlipV(Boolean flip)
		{
			flipV = flip;
		}

		public virtual bool isWatermark()
		{
			return watermark;
		}

		public virtual void setWatermark(bool watermark)
		{
			this.watermark = watermark;
		}

		public virtual bool isDecorative()
		{
			return decorative;
		}

		public virtual void setDecorative(bool decorative)
		{
			this.decorative = decorative;
		}

		public virtual bool isUnshiftTextboxParent()
		{
			return unshiftTextboxParent;
		}

		public virtual void setUnshiftTextboxParent(bool unshift)
		{
			unshiftTextboxParent = unshift;
		}

		public virtual ElementStretch getStretch()
		{
			return stretch;
		}

		public virtual void setStretch(ElementStretch stretch)
		{
			this.stretch = stretch;
		}

		public override bool equals(object o)
		{
			if (!base.equals(o))
			{
				return false;
			}
			ElementPict other = (ElementPict)o;
			return image == other.image && xExt == other.xExt && yExt == other.yExt && (crop == null ? other.crop == null : crop.equals(other.crop)) && (name == null ? other.name == null : String.instancehelper_equals(name, other.name));
		}

		public override int hashCode()
		{
			return 31 * base.hashCode() + image;
		}

		[HideFromJava]
		protected ElementPict(SerializationInfo a, StreamingContext b) : base(a, b)
		{
		}

		/// <summary>
		/// How the picture fills its box: stretched, with the fill rectangle (the insets of the
		/// stretched bitmap from the box's edges, null for the whole box).
		/// </summary>
		[System.Serializable]
		public class ElementStretch : Object, java.io.Serializable.__Interface, ISerializable
		{
			private EdgeProperty fillRect;

			public ElementStretch(EdgeProperty fillRect)
			{
				this.fillRect = fillRect;
			}

			public virtual EdgeProperty getFillRect()
			{
				return fillRect;
			}

			void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.writeObject(this, info);
			}

			[HideFromJava]
			protected ElementStretch(SerializationInfo info, StreamingContext context)
			{
				ikvm.@internal.Serialization.readObject(this, info);
			}
		}
	}
}
