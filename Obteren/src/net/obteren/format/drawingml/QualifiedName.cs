/*
 * Splits a qualified name into prefix and local name at its first colon, leaving the prefix empty
 * when there is no colon; the uri is always left empty.
 */
namespace net.obteren.format.drawingml
{
    using System;

    public class QualifiedName : java.lang.Object
    {
        public String prefix;

        public String localName;

        public String uri;

        public QualifiedName(String qualifiedName)
        {
            // Only the first colon splits the name, so a:b:c gives prefix a and local name b:c.
            int colon = qualifiedName.IndexOf(':');
            if (colon != -1)
            {
                prefix = qualifiedName.Substring(0, colon);
                localName = qualifiedName.Substring(colon + 1);
            }
            else
            {
                prefix = "";
                localName = qualifiedName;
            }
            uri = "";
        }
    }
}
