/*
 * A slide is a section element with no members of its own besides its serialization constructor.
 */
#pragma warning disable 1591
#pragma warning disable 1633
#pragma warning disable 1573
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using net.obteren.document.element;

namespace net.obteren.document.element.powerpoint
{

[SourceFile("ElementSlide.java")]
[Serializable]
public class ElementSlide : ElementSection
{

    /// <summary>
    /// Rebuilds a slide from serialized data by passing everything to the section constructor.
    /// </summary>
    [HideFromJava]
    protected ElementSlide(SerializationInfo serializationInfo, StreamingContext streamingContext) : base(serializationInfo, streamingContext)
    {
    }
}
}
