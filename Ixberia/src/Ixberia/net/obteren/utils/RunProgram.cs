using System.Diagnostics;
using System.Threading;

namespace Ixberia.net.obteren.utils
{
    /// <summary>
    /// Holds the results of a program execution (program name, commandline used, results, etc).
    /// </summary>
    public class ProgramResults
    {
        private readonly string standardOutput;

        private readonly string standardError;

        private readonly int returnCode;

        /// <summary>
        /// Construct the results.
        /// </summary>
        /// <param name="standardOutput">The standard output.</param>
        /// <param name="standardError">The standard error.</param>
        /// <param name="returnCode">The return code.</param>
        internal ProgramResults(string standardOutput, string standardError, int returnCode)
        {
            this.standardOutput = standardOutput;
            this.standardError = standardError;
            this.returnCode = returnCode;
        }

        /// <summary>
        /// Get the standard output.
        /// </summary>
        /// <returns>The standard out.</returns>
        public string StandardOutput
        {
            get
            {
                return this.standardOutput;
            }
        }

        /// <summary>
        /// Get the standard error.
        /// </summary>
        /// <returns>The standard error.</returns>
        public string StandardError
        {
            get
            {
                return this.standardError;
            }
        }

        /// <summary>
        /// Gets the return code from the program run.
        /// </summary>
        /// <returns>The return code.</returns>
        public int ReturnCode
        {
            get
            {
                return this.returnCode;
            }
        }
    }

    /// <summary>
    /// Runs the specified program, returns the standard output (and error) in a
    /// String.
    /// 
    /// <p>
    /// If using the static utility methods to run a program and then ferret out
    /// results it is the responsibility of the caller to process large results (ie
    /// get the input/output stream). Failure to do so can result in the OS blocking
    /// on a full io buffer and cause a deadlock on the program run.
    /// </p>
    /// </summary>
    public class RunProgram : System.IDisposable
    {
        /// <summary>
        /// The program to run.
        /// </summary>
        private readonly string program;

        /// <summary>
        /// The command line.
        /// </summary>
        private readonly string commandLine;

        /// <summary>
        /// The process the program is running against.
        /// </summary>
        private Process proc;

        /// <summary>
        /// Written by the stdout reader thread, and stays null until that thread finishes.
        /// </summary>
        private string output;

        private string error;

        /// <summary>
        /// Construct the specified program to run with the given command line.
        /// </summary>
        /// <param name="program">The program to run.</param>
        /// <param name="commandLine">The command line to use.</param>
        private RunProgram(string program, string commandLine)
        {
            this.program = program;
            this.commandLine = commandLine;
        }

        /// <summary>
        /// Dispose of the object.
        /// </summary>
        public void Dispose()
        {
            // The null check lets Dispose be called more than once.
            if (this.proc != null)
            {
                this.proc.Dispose();
                this.proc = null;
            }
        }

        /// <summary>
        /// Run the program.
        /// </summary>
        /// <returns>The results of the run.</returns>
        private ProgramResults Run()
        {
            this.proc = new Process();
            this.proc.StartInfo.FileName = this.program;
            this.proc.StartInfo.Arguments = this.commandLine;
            this.proc.StartInfo.CreateNoWindow = true;
            // Redirecting standard output and error requires UseShellExecute to be false.
            this.proc.StartInfo.UseShellExecute = false;
            this.proc.StartInfo.RedirectStandardOutput = true;
            this.proc.StartInfo.RedirectStandardError = true;

            // Both reader threads are created here but started only after Start, because the
            // redirected streams exist only once the process is running.
            var stderrThread = new Thread(this.ReadStandardError);
            var stdoutThread = new Thread(this.ReadStandardOut);

            this.proc.Start();

            // Each pipe is drained on its own thread. Reading one pipe to the end before the other
            // could stall: the child blocks when the unread pipe's buffer fills, so it never
            // closes the pipe being read.
            stderrThread.Start();
            stdoutThread.Start();

            this.proc.WaitForExit();

            // The joins make sure both reader threads have stored their text before it is read
            // below. ReadToEnd returns only when the child closes that pipe, which can happen
            // after the process itself has exited.
            stderrThread.Join();
            stdoutThread.Join();

            // ExitCode is valid only after the process has exited, and it must be read before
            // Close releases the process.
            var results = new ProgramResults(
                this.output,
                this.error,
                this.proc.ExitCode);

            this.proc.Close();
            this.proc.Dispose();

            return results;
        }

        private void ReadStandardError()
        {
            // Runs on the stderr thread. The field is read only after that thread has been joined.
            this.error = this.proc.StandardError.ReadToEnd();
        }

        private void ReadStandardOut()
        {
            this.output = this.proc.StandardOutput.ReadToEnd();
        }

        /// <summary>
        /// Run the program with the given command line and return the output.
        /// </summary>
        /// <param name="program">The program to run.</param>
        /// <param name="commandLine">The command line to use.</param>
        /// <returns>The results.</returns>
        public static ProgramResults Run(string program, string commandLine)
        {
            var runner = new RunProgram(
                program,
                commandLine);

            // The constructor is private, so instances are only created here, one per run.
            return runner.Run();
        }
    }
}
