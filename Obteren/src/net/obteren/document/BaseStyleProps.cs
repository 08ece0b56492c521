/*
 * Abstract base for style properties tied to table regions: it stores four first/last row and
 * column flags given at construction and returns them through getters, while subclasses supply the
 * banding, corner-cell and useStyle answers.
 */
namespace net.obteren.document
{
public abstract class BaseStyleProps : java.lang.Object
{
    /// <summary>
    /// Boxed Booleans, so each flag can hold null as well as true or false; the constructor and
    /// getters pass them through unchecked.
    /// </summary>
    protected internal java.lang.Boolean firstCol;
    protected internal java.lang.Boolean firstRow;
    protected internal java.lang.Boolean lastCol;
    protected internal java.lang.Boolean lastRow;
    
    public BaseStyleProps(java.lang.Boolean firstCol, java.lang.Boolean firstRow, java.lang.Boolean lastCol, java.lang.Boolean lastRow)
        {
        this.firstCol = firstCol;
        this.firstRow = firstRow;
        this.lastCol = lastCol;
        this.lastRow = lastRow;
        }
    
    public virtual java.lang.Boolean isFirstCol()
        {
        return firstCol;
        }
    
    public virtual java.lang.Boolean isFirstRow()
        {
        return firstRow;
        }
    
    public virtual java.lang.Boolean isLastCol()
        {
        return lastCol;
        }
    
    public virtual java.lang.Boolean isLastRow()
        {
        return lastRow;
        }
    
    /// <summary>
    /// Subclasses answer from the four banding flags passed in; the boxed return type allows a null
    /// answer.
    /// </summary>
    public abstract java.lang.Boolean useStyle(bool band1Horz, bool band2Horz, bool band1Vert, bool band2Vert);
    
    public abstract bool isBand1Horz();
    
    public abstract bool isBand2Horz();
    
    public abstract bool isBand1Vert();
    
    public abstract bool isBand2Vert();
    
    public abstract bool isNeCell();
    
    public abstract bool isNwCell();
    
    public abstract bool isSeCell();
    
    public abstract bool isSwCell();
    }
}
