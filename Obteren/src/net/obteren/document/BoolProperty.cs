/*
 * A boolean property that remembers, next to its value, whether it was explicitly set, so merges
 * can tell a real value from a default. setValue marks it set, while the value constructor, reset
 * and setValueNoDirty leave it unset or do not touch the flag. The two assign methods copy from
 * another property under rules driven by those set flags.
 */
using System.Runtime.Serialization;

namespace net.obteren.document
{
[System.Serializable]
public class BoolProperty : Property
{
    private bool value;
    private bool set;
    
    public override bool isSet()
        {
        return set;
        }
    
    public virtual bool getValue()
        {
        return value;
        }
    
    public virtual void setValue(bool value)
        {
        this.value = value;
        set = true;
        }
    
    public BoolProperty()
        {
        value = false;
        set = false;
        }
    
    /// <summary>
    /// The given value acts only as a default: set stays false, so assign(BoolProperty) will still
    /// overwrite it from a source that is set.
    /// </summary>
    public BoolProperty(bool value)
        {
        this.value = value;
        set = false;
        }
    
    public BoolProperty(BoolProperty src)
        {
        this.value = src.value;
        this.set = src.set;
        }
    
    protected BoolProperty(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    
    public virtual void assign(BoolProperty src)
        {
        // Fills gaps only: a value already set here is kept, and an unset source changes nothing.
        if (!set && src.set)
            setValue(src.getValue());
        }
    
    public virtual void assign(BoolProperty src, int mode)
        {
        bool newQCSame;
        bool newQCSet;
        // Recorded before any copy, so calcSet learns whether the two values matched originally.
        newQCSame = (value == src.value);
        newQCSet = false;
        if (Property.calcAssignMode(set, src.set, mode) && ((mode & Property.COPY_NONE) == 0))
        {
            {
                value = src.value;
                newQCSet = true;
            }
        }
        set = calcSet(newQCSame, set, src.set, newQCSet, mode);
        }
    
    public override void reset()
        {
        value = false;
        set = false;
        }
    
    public virtual void setValueNoDirty(bool value)
        {
        this.value = value;
        }
    
    public override bool equals(object o)
        {
        if (this == o) return true;
        if (o == null || GetType() != o.GetType()) return false;
        
        BoolProperty p = (BoolProperty) o;
        
        if (set != p.set) return false;
        if (value != p.value) return false;
        
        return true;
        }
    
    public override int hashCode()
        {
        // Packs the two fields into bits 0 and 1, giving four possible hashes; e.g. value false
        // with set true gives 2.
        return ((value ? 1 : 0) | (set ? 2 : 0));
        }
    
    public override string toString()
        {
        return new java.lang.StringBuilder().append(value).append("(").append(set).append(')').toString();
        }
    }
}
