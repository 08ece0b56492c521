/*
 * Holds one debugger command as read-only data: an execute mode, an optional list of breakpoint
 * GUIDs and two flags for breaking at the start of an import break-out or an import datasource. A
 * constructor fixes every value, and the getters only read them back.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace net.obteren.debug
{
    public class DebugCommand : java.lang.Object
    {
        public const int STOP = 0;

        public const int STEP = 1;

        public const int GO = 2;

        /// <summary>
        /// Stored exactly as passed; nothing limits it to STOP, STEP or GO.
        /// </summary>
        private int execute;

        /// <summary>
        /// Stays null when the three-argument constructor is used, because that constructor never
        /// assigns it.
        /// </summary>
        private string[] breakpointGuids;

        private bool breakOnImportBreakOutStart;

        private bool breakOnImportDatasourceStart;

        [LineNumberTable(new byte[]
        {
            159, 132, 101, 104, 103,
            103, 103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugCommand(int execute, string[] breakpointGuids, bool breakOnImportBreakOutStart,
            bool breakOnImportDatasourceStart)
        {
            var flag = breakOnImportBreakOutStart ? 1 : 0;
            var num = breakOnImportDatasourceStart ? 1 : 0;
            var debugCommand = this;
            this.execute = execute;
            this.breakpointGuids = breakpointGuids;
            this.breakOnImportBreakOutStart = flag != 0;
            this.breakOnImportDatasourceStart = num != 0;
        }

        /// <summary>
        /// Builds a command without breakpoints, so getBreakpointGuids returns null for it.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 129, 132, 104, 103,
            103, 103
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DebugCommand(int execute, bool breakOnImportBreakOutStart, bool breakOnImportDatasourceStart)
        {
            var flag = breakOnImportBreakOutStart ? 1 : 0;
            var num = breakOnImportDatasourceStart ? 1 : 0;
            var debugCommand = this;
            this.execute = execute;
            this.breakOnImportBreakOutStart = flag != 0;
            this.breakOnImportDatasourceStart = num != 0;
        }

        public virtual int getExecute()
        {
            return execute;
        }

        /// <summary>
        /// Returns the stored array itself, so edits made by a caller change this command too.
        /// </summary>
        public virtual string[] getBreakpointGuids()
        {
            return breakpointGuids;
        }

        public virtual bool isBreakOnImportBreakOutStart()
        {
            return breakOnImportBreakOutStart;
        }

        public virtual bool isBreakOnImportDatasourceStart()
        {
            return breakOnImportDatasourceStart;
        }
    }
}
