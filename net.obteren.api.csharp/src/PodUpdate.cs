/*
 * Wraps the UdtUpdate records parsed from an RDLX stream as PodUpdate objects, and unwraps them
 * again for calls that need the engine type.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using net.obteren.morph;
using net.obteren.xmlreport;

namespace net.obteren.api.csharp
{
    public class PodUpdate
    {
        private readonly UdtUpdate udt;

        // cannot allow constructor as has to parse xml.
        internal PodUpdate(UdtUpdate udt)
        {
            this.udt = udt;
        }

        public string Guid => udt.getGuid();

        public static IList<PodUpdate> Factory(Stream rdlxFile)
        {
            JavaInputStream javaIn = new JavaInputStream(rdlxFile);
            UdtUpdate[] update = UdtUpdate.factory(javaIn);
            javaIn.close();
            List<PodUpdate> retList = new List<PodUpdate>();
            // Each parsed record becomes one PodUpdate, in the order the parser returned them.
            foreach (UdtUpdate udt in update)
                retList.Add(new PodUpdate(udt));

            return retList.ToList();
        }

        public static IList<UdtUpdate> Convert(IEnumerable<PodUpdate> pods)
        {
            // Returns the wrapped records themselves, not copies, in input order.
            List<UdtUpdate> updates = new List<UdtUpdate>();
            foreach (PodUpdate udt in pods)
                updates.Add(udt.udt);
            return updates.ToList();
        }
    }
}
