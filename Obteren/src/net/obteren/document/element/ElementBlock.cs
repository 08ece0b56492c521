/*
 * Holds the geometry and layout properties of a block element placed in a document, such as a
 * picture or shape, and derives the space it occupies from them. The drawn size comes from the
 * extent, grown by the effect extent. Rotation is applied as an axis-aligned bounding box around
 * the rotated extent, and offsets are re-centred to match. Copies can be made through the copy
 * constructor, `assign` (everything) or `assignProps` (layout properties only); they differ in
 * which members are cloned and which are shared by reference. Equality, hashing and text output
 * all cover the same full set of fields.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.io;
using java.lang;
using net.obteren.document.element.drawing;
using net.obteren.env;
using net.obteren.env.xml;
using net.obteren.format.pptx;
using org.apache.commons.lang3.builder;
namespace net.obteren.document.element
{
    [Serializable]
    public abstract class ElementBlock : ElementAbsPosition
    {
        private const long DEFAULT_Z_INDEX = -1L;
        /// <summary>
        /// Rotation is stored in 60000ths of a degree, so 90 degrees is 5400000; every conversion
        /// between stored rotation and degrees goes through this factor.
        /// </summary>
        public const int ROTATION_MULT_DEGREES = 60000;
        /// <summary>
        /// Unrotated size of the block itself; the effect extent is added around it by `getWidth`,
        /// `getHeight` and `getTakenPosition`.
        /// </summary>
        private ExtentProperty extent;
        /// <summary>
        /// Extra space on each side of the extent, which those size methods add to it.
        /// </summary>
        private EdgeProperty effectExtent;
        /// <summary>
        /// Null means no z-order was set; `getZIndex` then reports -1 and `isZIndexSet` returns
        /// false.
        /// </summary>
        private Long zIndex;
        protected internal BoolProperty behindDoc;
        protected internal EdgeProperty margin;
        protected internal BlockPositionProperty position;
        protected internal BoolProperty layoutInCell;
        /// <summary>
        /// Rotation in 60000ths of a degree; null is treated as no rotation by every reader of this
        /// field.
        /// </summary>
        protected internal Integer rotation;
        protected internal StringProperty gfxdata;
        protected internal BoolProperty visible;
        protected internal IntProperty widthPercent;
        protected internal IntProperty heightPercent;
        protected internal WidthRelativeProperty widthRelative;
        protected internal HeightRelativeProperty heightRelative;
        protected internal IntProperty leftPercent;
        protected internal IntProperty topPercent;
        public Border border;
        public Background background;
        /// <summary>
        /// Shared by reference in the copy constructor, `assign` and `assignProps`, never cloned.
        /// </summary>
        private PointInt topLeft;
        protected internal TinyElement prstGeom;
        protected internal ShapeBase shapeOrPic;
        public virtual void setExtent(ExtentProperty extent)
        {
            this.extent = extent;
        }

        [LineNumberTable(254)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getWidth()
        {
            // Adds the left and right effect extent to the bare width, for example 1000 + 10 + 20
            // = 1030; a null extent or effect extent throws here.
            return this.extent.getWidth() + this.effectExtent.getLeft() + this.effectExtent.getRight();
        }

        [LineNumberTable(267)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getHeight()
        {
            // Same as `getWidth`, using the top and bottom effect extent.
            return this.extent.getHeight() + this.effectExtent.getTop() + this.effectExtent.getBottom();
        }

        public virtual BoolProperty getBehindDoc()
        {
            return this.behindDoc;
        }

        [LineNumberTable(456)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getCalculatedRotation()
        {
            // Raw stored rotation in 60000ths of a degree, with 0 when none is set.
            return this.rotation != null ? this.rotation.intValue() : 0;
        }
        
        /// <summary>
        /// Returns the axis-aligned box that the rotated extent needs, keeping the unrotated x and
        /// y as its origin; the effect extent is not included here but in `getTakenPosition`.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		160, 222, 103, 103, 108, 108, 104, 140, 
		121, 126, 119, 151
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RectangleInt getBlockPosition()
        {
            int x = this.getXPos();
            int y = this.getYPos();
            int extentWidth = this.extent.getWidth();
            int extentHeight = this.extent.getHeight();
            int calculatedRotation = this.getCalculatedRotation();
            RectangleInt result;
            if (calculatedRotation == 0)
            {
                result = new RectangleInt(x, y, extentWidth, extentHeight);
            }
            else
            {
                // Dividing as double keeps fractional degrees, so a stored 2730000 becomes 45.5
                // degrees rather than 45.
                double radians = (double)java.lang.Math.toRadians(calculatedRotation / (double)ROTATION_MULT_DEGREES);
                double absSin = (double)java.lang.Math.abs(java.lang.Math.sin(radians));
                double absCos = (double)java.lang.Math.abs(java.lang.Math.cos(radians));
                // The rotated bounding box is w·|cos| + h·|sin| wide and h·|cos| + w·|sin| high.
                // For a 2000 × 1000 extent at 45 degrees both come to floor(3000 × 0.7071) = 2121.
                // At 90 degrees they swap to 1000 × 2000, because the tiny cosine term is dropped
                // by the floor.
                int width = ByteCodeHelper.d2i(java.lang.Math.floor(extentWidth * absCos + extentHeight * absSin));
                int height = ByteCodeHelper.d2i(java.lang.Math.floor(extentHeight * absCos + extentWidth * absSin));
                result = new RectangleInt(x, y, width, height);
            }
            return result;
        }

        public virtual EdgeProperty getEffectExtent()
        {
            return this.effectExtent;
        }

        [LineNumberTable(489)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getCalculatedRotationInDegrees()
        {
            // Integer division truncates, so a stored 100000 (about 1.67 degrees) reports as 1,
            // and negative values truncate toward zero.
            return this.rotation != null ? (this.rotation.intValue() / ROTATION_MULT_DEGREES) : 0;
        }

        /// <summary>
        /// New blocks start with no rotation, no z-order, not behind the document, laid out in the
        /// cell, visible, and with all four percentage properties at 1000.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		38, 232, 162, 110, 231, 157, 148, 107, 
		107, 140, 107, 107, 140, 139, 140, 112, 
		112, 107, 107, 112, 176
	})]
        public ElementBlock()
        {
            this.shapeOrPic = null;
            this.extent = new ExtentProperty();
            this.effectExtent = new EdgeProperty();
            this.behindDoc = new BoolProperty(false);
            this.margin = new EdgeProperty();
            this.position = new BlockPositionProperty();
            this.layoutInCell = new BoolProperty(true);
            this.gfxdata = new StringProperty();
            this.visible = new BoolProperty(true);
            this.widthPercent = new IntProperty(1000);
            this.heightPercent = new IntProperty(1000);
            this.widthRelative = new WidthRelativeProperty();
            this.heightRelative = new HeightRelativeProperty();
            this.leftPercent = new IntProperty(1000);
            this.topPercent = new IntProperty(1000);
        }
        
        /// <summary>
        /// Builds the block from its stored state: the defaults of a new block, then each property
        /// that is set. The preset geometry and anchor cells of the stored state are not held by a
        /// block.
        /// </summary>
        protected internal ElementBlock(net.obteren.document.atweb.ElementBlockFields fields) : base(fields)
        {
            this.shapeOrPic = fields.shapeOrPic;
            this.extent = fields.extent != null ? fields.extent : new ExtentProperty();
            this.effectExtent = fields.effectExtent != null ? fields.effectExtent : new EdgeProperty();
            this.zIndex = fields.zIndex;
            // `behindDoc` starts false here whatever the stored state holds; the stored rotation
            // property is unwrapped into a plain Integer, and is left null (no rotation) when
            // absent.
            this.behindDoc = new BoolProperty(false);
            this.margin = fields.margin != null ? fields.margin : new EdgeProperty();
            this.position = fields.position != null ? fields.position : new BlockPositionProperty();
            if (fields.rotation != null)
                this.rotation = Integer.valueOf(fields.rotation.getValue());
            this.layoutInCell = fields.layoutInCell != null ? fields.layoutInCell : new BoolProperty(true);
            this.gfxdata = fields.gfxdata != null ? fields.gfxdata : new StringProperty();
            this.visible = fields.visible != null ? fields.visible : new BoolProperty(true);
            this.widthPercent = fields.widthPercent != null ? fields.widthPercent : new IntProperty(1000);
            this.heightPercent = fields.heightPercent != null ? fields.heightPercent : new IntProperty(1000);
            this.widthRelative = fields.widthRelative != null ? fields.widthRelative : new WidthRelativeProperty();
            this.heightRelative = fields.heightRelative != null ? fields.heightRelative : new HeightRelativeProperty();
            this.leftPercent = fields.leftPercent != null ? fields.leftPercent : new IntProperty(1000);
            this.topPercent = fields.topPercent != null ? fields.topPercent : new IntProperty(1000);
            this.border = fields.border;
            this.background = fields.background;
        }

        /// <summary>
        /// Property wrappers are always cloned, so edits to the copy's properties do not reach the
        /// source. Rotation, z-order, border, background and top-left are shared by reference.
        /// `deepCopy` only decides whether the preset geometry and shape tree element are cloned or
        /// shared.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		159, 114, 98, 233, 162, 85, 231, 157, 
		173, 113, 150, 108, 145, 118, 113, 108, 
		145, 145, 113, 113, 113, 113, 113, 113, 
		145, 108, 140, 99, 124, 190, 108, 172, 
		108
	})]
        public ElementBlock(ElementBlock src, bool deepCopy) : base(src)
        {
            // Overwritten below in both branches; it is set first so the field has a value before
            // the branches run.
            this.shapeOrPic = null;
            this.extent = new ExtentProperty(src.extent);
            this.effectExtent = new EdgeProperty(src.effectExtent);
            this.zIndex = src.zIndex;
            this.behindDoc = new BoolProperty(src.behindDoc);
            this.margin = new EdgeProperty(src.margin);
            this.position = new BlockPositionProperty(src.position);
            this.rotation = src.rotation;
            this.layoutInCell = new BoolProperty(src.layoutInCell);
            this.gfxdata = new StringProperty(src.gfxdata);
            this.visible = new BoolProperty(src.visible);
            this.widthPercent = new IntProperty(src.widthPercent);
            this.heightPercent = new IntProperty(src.heightPercent);
            this.widthRelative = new WidthRelativeProperty(src.widthRelative);
            this.heightRelative = new HeightRelativeProperty(src.heightRelative);
            this.leftPercent = new IntProperty(src.leftPercent);
            this.topPercent = new IntProperty(src.topPercent);
            this.border = src.border;
            this.background = src.background;
            if (deepCopy)
            {
                if (src.prstGeom != null)
                {
                    this.prstGeom = new TinyElement(src.prstGeom);
                }
                else
                {
                    this.prstGeom = null;
                }
                if (src.shapeOrPic != null)
                {
                    // Each copy gets its own duplicated shape tree element, so later changes to
                    // one block's shape do not show in the other.
                    this.shapeOrPic = src.shapeOrPic.duplicate();
                }
                else
                {
                    this.shapeOrPic = null;
                }
            }
            else
            {
                this.prstGeom = src.prstGeom;
                this.shapeOrPic = src.shapeOrPic;
            }
            this.topLeft = src.topLeft;
        }
        

        /// <summary>
        /// Makes this block match `src` in full. Extent, effect extent and margin are taken by
        /// reference, so the two blocks share those objects afterwards. The other properties are
        /// copied into this block's own wrappers through their `assign`, with the same second
        /// argument used throughout.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		109, 135, 108, 140, 108, 147, 108, 115, 
		108, 147, 147, 115, 115, 115, 115, 115, 
		115, 147, 108, 140, 108, 140, 108
	})]
        public virtual void assign(ElementBlock src)
        {
            base.assign(src);
            this.extent = src.extent;
            this.effectExtent = src.effectExtent;
            this.zIndex = src.zIndex;
            this.behindDoc.assign(src.behindDoc, 47);
            this.margin = src.margin;
            this.position.assign(src.position, 47);
            this.rotation = src.rotation;
            this.layoutInCell.assign(src.layoutInCell, 47);
            this.gfxdata.assign(src.gfxdata, 47);
            this.visible.assign(src.visible, 47);
            this.widthPercent.assign(src.widthPercent, 47);
            this.heightPercent.assign(src.heightPercent, 47);
            this.widthRelative.assign(src.widthRelative, 47);
            this.heightRelative.assign(src.heightRelative, 47);
            this.leftPercent.assign(src.leftPercent, 47);
            this.topPercent.assign(src.topPercent, 47);
            this.border = src.border;
            this.background = src.background;
            this.prstGeom = src.prstGeom;
            this.shapeOrPic = src.shapeOrPic;
            this.topLeft = src.topLeft;
        }

        /// <summary>
        /// Copies only the layout and appearance properties. Extent, effect extent, z-order,
        /// behindDoc, gfxdata, preset geometry and the shape tree element of this block are left as
        /// they are, so its size, stacking and content survive.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		160, 82, 135, 108, 115, 108, 147, 115, 
		115, 115, 115, 115, 115, 147, 108, 140, 
		108
	})]
        public virtual void assignProps(ElementBlock src)
        {
            base.assignProps(src);
            this.margin = src.margin;
            this.position.assign(src.position, 47);
            this.rotation = src.rotation;
            this.layoutInCell.assign(src.layoutInCell, 47);
            this.visible.assign(src.visible, 47);
            this.widthPercent.assign(src.widthPercent, 47);
            this.heightPercent.assign(src.heightPercent, 47);
            this.widthRelative.assign(src.widthRelative, 47);
            this.heightRelative.assign(src.heightRelative, 47);
            this.leftPercent.assign(src.leftPercent, 47);
            this.topPercent.assign(src.topPercent, 47);
            this.border = src.border;
            this.background = src.background;
            this.topLeft = src.topLeft;
        }
        public virtual Border getBorder()
        {
            return this.border;
        }
        public virtual ExtentProperty getExtent()
        {
            return this.extent;
        }
        public virtual void setEffectExtent(EdgeProperty effectExtent)
        {
            this.effectExtent = effectExtent;
        }

        /// <summary>
        /// Moves an x offset by half the width lost or gained through rotation. For example, 2000
        /// wide at 45 degrees: (2000 − 2121) / 2 = −60, since integer division truncates toward
        /// zero. This keeps the rotated box centred where the unrotated one was. At 0 rotation x is
        /// returned unchanged, and no bounding box is computed.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		160, 191, 104, 130
	})]
        public virtual int adjustXoffsetForRotation(int x)
        {
            int calculatedRotation = this.getCalculatedRotation();
            int result;
            if (calculatedRotation == 0)
            {
                result = x;
            }
            else
            {
                RectangleInt blockPosition = this.getBlockPosition();
                result = x + (this.extent.getWidth() - blockPosition.getWidth()) / 2;
            }
            return result;
        }

        /// <summary>
        /// Same as `adjustXoffsetForRotation` but for height; 2000 × 1000 at 90 degrees gives y +
        /// (1000 − 2000) / 2 = y − 500.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		160, 210, 104, 130
	})]
        public virtual int adjustYoffsetForRotation(int y)
        {
            int calculatedRotation = this.getCalculatedRotation();
            int result;
            if (calculatedRotation == 0)
            {
                result = y;
            }
            else
            {
                RectangleInt blockPosition = this.getBlockPosition();
                result = y + (this.extent.getHeight() - blockPosition.getHeight()) / 2;
            }
            return result;
        }

        /// <summary>
        /// Returns the full area the block occupies: the rotated bounding box grown outward on each
        /// side by the effect extent.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		160, 247, 103, 104, 101, 130, 103, 115, 
		115, 115, 115
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override RectangleInt getTakenPosition()
        {
            // `getBlockPosition` builds a new rectangle on each call, so resizing it below changes
            // no state of this block.
            RectangleInt blockPosition = this.getBlockPosition();
            EdgeProperty effectExtent = this.getEffectExtent();
            RectangleInt result;
            if (effectExtent == null)
            {
                TRAP.trap();
                result = blockPosition;
            }
            else
            {
                // Left and top move outward by subtracting, right and bottom by adding; for
                // example, an effect extent of 10 on the left takes a box at x = 100 out to 90.
                blockPosition.setLeft(blockPosition.getX() - effectExtent.getLeft());
                blockPosition.setTop(blockPosition.getY() - effectExtent.getTop());
                blockPosition.setRight(blockPosition.getRight() + effectExtent.getRight());
                blockPosition.setBottom(blockPosition.getBottom() + effectExtent.getBottom());
                result = blockPosition;
            }
            return result;
        }

        [LineNumberTable(380)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual long getZIndex()
        {
            // -1 stands for an unset z-order; use `isZIndexSet` to tell that apart from an
            // explicit -1.
            return (this.zIndex == null) ? ElementBlock.DEFAULT_Z_INDEX : this.zIndex.longValue();
        }

        [LineNumberTable(new byte[]
	{
		161, 17, 108
	})]
        public virtual void setZIndex(long z)
        {
            this.zIndex = Long.valueOf(z);
        }
        public virtual bool isZIndexSet()
        {
            return this.zIndex != null;
        }
        public virtual EdgeProperty getMargin()
        {
            return this.margin;
        }

        /// <summary>
        /// With no margin yet, a new edge property is built from the four values. Otherwise the
        /// field is replaced by the result of `dupWithOverrides` on the current margin.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		161, 47, 104, 146, 118
	})]
        public virtual void setMargin(Integer left, Integer top, Integer right, Integer bottom)
        {
            if (this.margin == null)
            {
                this.margin = new EdgeProperty(left, top, right, bottom);
            }
            else
            {
                this.margin = this.margin.dupWithOverrides(left, top, right, bottom);
            }
        }
        public virtual void setRotation(Integer rotation)
        {
            this.rotation = rotation;
        }

        [LineNumberTable(new byte[]
	{
		161, 68, 114
	})]
        public virtual void setRotationInDegrees(int rotation)
        {
            // Converts whole degrees to the stored unit, for example 90 to 5400000; there is no
            // range check, so 360 or −90 are stored as they are.
            this.rotation = Integer.valueOf(rotation * ElementBlock.ROTATION_MULT_DEGREES);
        }
        public virtual Integer getRotation()
        {
            return this.rotation;
        }

        /// <summary>
        /// Answers whether the block stays landscape-aligned. No rotation, 0 or 180 degrees gives
        /// true; 90 or 270 gives false. Any other stored value throws, including 360, negative
        /// angles and non-right angles such as 45.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		161, 98, 104, 162, 191, 23, 162, 130
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isHorizontal()
        {
            if (this.rotation == null)
            {
                return true;
            }
            switch (this.rotation.intValue())
            {
                case 0:
                case 10800000:
                    return true;
                case 5400000:
                case 16200000:
                    return false;
                default:
                    // The message reports truncated whole degrees, so a stored 2730000 appears as
                    // 45.
                    string message = new StringBuilder().append("Rotation must be a multiple of 90 degrees, but is ").append(this.getCalculatedRotationInDegrees()).toString();
                    throw new IllegalArgumentException(message);
            }
        }
        public virtual BoolProperty getLayoutInCell()
        {
            return this.layoutInCell;
        }
        public virtual StringProperty getGfxdata()
        {
            return this.gfxdata;
        }
        public virtual BoolProperty getVisible()
        {
            return this.visible;
        }
        public virtual IntProperty getWidthPercent()
        {
            return this.widthPercent;
        }
        public virtual IntProperty getHeightPercent()
        {
            return this.heightPercent;
        }
        public virtual WidthRelativeProperty getWidthRelative()
        {
            return this.widthRelative;
        }
        public virtual HeightRelativeProperty getHeightRelative()
        {
            return this.heightRelative;
        }
        public virtual IntProperty getLeftPercent()
        {
            return this.leftPercent;
        }
        public virtual IntProperty getTopPercent()
        {
            return this.topPercent;
        }
        public virtual BlockPositionProperty getPosition()
        {
            return this.position;
        }
        public virtual Background getBackground()
        {
            return this.background;
        }

        /// <summary>
        /// Runtime types must match exactly, so a block never equals an instance of a different
        /// subclass. Equality requires the base class to agree and every field here to be equal,
        /// including the shape tree element and preset geometry.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		161, 250, 134, 147, 135, 103, 118, 113, 
		113, 113, 113, 113, 113, 113, 113, 113, 
		113, 113, 113, 113, 113, 113, 113, 113, 
		113, 113, 113, 113, 101, 231, 41
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object o)
        {
            bool result;
            if (this == o)
            {
                result = true;
            }
            else
            {
                if (o == null)
                {
                    result = false;
                }
                else
                {
                    if (base.GetType() != o.GetType())
                    {
                        result = false;
                    }
                    else
                    {
                        ElementBlock elementBlock = (ElementBlock)o;
                        bool isEquals = new EqualsBuilder().appendSuper(base.equals(o)).append(this.extent, elementBlock.extent).append(this.effectExtent, elementBlock.effectExtent).append(this.zIndex, elementBlock.zIndex).append(this.behindDoc, elementBlock.behindDoc).append(this.margin, elementBlock.margin).append(this.position, elementBlock.position).append(this.rotation, elementBlock.rotation).append(this.layoutInCell, elementBlock.layoutInCell).append(this.gfxdata, elementBlock.gfxdata).append(this.visible, elementBlock.visible).append(this.widthPercent, elementBlock.widthPercent).append(this.heightPercent, elementBlock.heightPercent).append(this.widthRelative, elementBlock.widthRelative).append(this.heightRelative, elementBlock.heightRelative).append(this.leftPercent, elementBlock.leftPercent).append(this.topPercent, elementBlock.topPercent).append(this.border, elementBlock.border).append(this.background, elementBlock.background).append(this.topLeft, elementBlock.topLeft).append(this.prstGeom, elementBlock.prstGeom).append(this.shapeOrPic, elementBlock.shapeOrPic).isEquals();
                        result = isEquals;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Covers the same fields as `equals`, in the same order, so equal blocks get equal hash
        /// codes.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		162, 28, 106, 112, 107, 107, 107, 107, 
		107, 107, 107, 107, 107, 107, 107, 107, 
		107, 107, 107, 107, 107, 107, 107, 107, 
		101, 231, 41
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            return new HashCodeBuilder(17, 37).appendSuper(base.hashCode()).append(this.extent).append(this.effectExtent).append(this.zIndex).append(this.behindDoc).append(this.margin).append(this.position).append(this.rotation).append(this.layoutInCell).append(this.gfxdata).append(this.visible).append(this.widthPercent).append(this.heightPercent).append(this.widthRelative).append(this.heightRelative).append(this.leftPercent).append(this.topPercent).append(this.border).append(this.background).append(this.topLeft).append(this.prstGeom).append(this.shapeOrPic).toHashCode();
        }

        /// <summary>
        /// Lists the same fields as `equals`, each under its field name.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		162, 56, 113, 112, 112, 112, 112, 112, 
		112, 112, 112, 112, 112, 112, 112, 112, 
		112, 112, 112, 112, 112, 112, 112, 101, 
		231, 42
	})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            return new ToStringBuilder(this).append("extent", this.extent).append("effectExtent", this.effectExtent).append("zIndex", this.zIndex).append("behindDoc", this.behindDoc).append("margin", this.margin).append("position", this.position).append("rotation", this.rotation).append("layoutInCell", this.layoutInCell).append("gfxdata", this.gfxdata).append("visible", this.visible).append("widthPercent", this.widthPercent).append("heightPercent", this.heightPercent).append("widthRelative", this.widthRelative).append("heightRelative", this.heightRelative).append("leftPercent", this.leftPercent).append("topPercent", this.topPercent).append("border", this.border).append("background", this.background).append("topLeft", this.topLeft).append("prstGeom", this.prstGeom).append("shapeOrPic", this.shapeOrPic).toString();
        }
        public virtual void setShapeTreeElement(ShapeBase shapeOrPic)
        {
            this.shapeOrPic = shapeOrPic;
        }
        public virtual ShapeBase getShapeTreeElement()
        {
            return this.shapeOrPic;
        }
        public virtual void setPrstGeom(TinyElement pGeom)
        {
            this.prstGeom = pGeom;
        }
        public virtual TinyElement getPrstGeom()
        {
            return this.prstGeom;
        }
        public virtual PointInt getTopLeft()
        {
            return this.topLeft;
        }

        /// <summary>
        /// Any wrap type other than inline counts as absolutely positioned; the wrap comes from the
        /// base class.
        /// </summary>
        [LineNumberTable(740)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool isAbsolutelyPositioned()
        {
            return (sbyte)this.getWrap().getType() != WrapProperty.TYPE_INLINE;
        }
        public virtual void setTopLeft(PointInt topLeft)
        {
            this.topLeft = topLeft;
        }

        /// <summary>
        /// Scales the base part, then both sides of the extent by `pct`. A new extent object
        /// replaces the old one, so a block that shares the old extent through `assign` keeps its
        /// size.
        /// </summary>
        [LineNumberTable(new byte[]
	{
		162, 127, 105, 113, 113, 99, 115, 99, 
		115, 109
	})]
        public override void scale(ElementSection section, double pct)
        {
            base.scale(section, pct);
            Integer width = Integer.valueOf(this.extent.getWidth());
            Integer height = Integer.valueOf(this.extent.getHeight());
            if (width != null)
            {
                width = Integer.valueOf(Element.scaleWidth(width.intValue(), pct));
            }
            if (height != null)
            {
                // The height goes through the same `scaleWidth` helper as the width.
                height = Integer.valueOf(Element.scaleWidth(height.intValue(), pct));
            }
            this.extent = new ExtentProperty(width, height);
        }

        /// <summary>
        /// Makes sure the base class's static setup runs before this class is used.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        static ElementBlock()
        {
            ElementAbsPosition.__clinit();
        }
        
        /// <summary>
        /// Used when a block is restored through .NET serialization; all state is restored by the
        /// base constructor.
        /// </summary>
        [IKVM.Attributes.HideFromJava]
        protected ElementBlock(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
