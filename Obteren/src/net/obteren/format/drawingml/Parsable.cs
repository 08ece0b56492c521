namespace net.obteren.format.drawingml
{
    /// <summary>
    /// Adds a method when implimented so a unit can "handle" new elements inside it, if it can.
    /// Similar to the part of SaxHandler that handles inner elements/eelemnts.
    /// </summary>
    public interface Parsable
    {
        /// <summary>
        /// Takes in information about the element, creates a new DrawingML <link>Element</link> class that
        /// represents that element in Java, and return it.
        /// </summary>
        /// <param name="p"> the instance of this processor we use. </param>
        /// <param name="te"> the element being processed right now. </param>
        /// <param name="qn"> the element qualified name (prefix, namespace, and namespaced element name). </param>
        /// <returns> a new DrawingML <link>Element</link> class that represents that element in Java. </returns>
        Parsable handle(Parser p, net.obteren.env.xml.TinyElement te, QualifiedName qn);
    }

}
