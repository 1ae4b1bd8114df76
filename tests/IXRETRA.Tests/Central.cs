using System;
using System.IO;
using Xunit;

namespace IXRETRA.Tests
{
    /// <summary>
    /// The one central folder of a test run (the masters cache their table per process), and a new
    /// application domain for what a new process reads.
    /// </summary>
    static class Central
    {
        /// <summary>
        /// A child domain gets "central" set before anything runs there, so it uses the parent's
        /// folder. Only the first domain creates one.
        /// </summary>
        public static readonly string Path = AppDomain.CurrentDomain.GetData("central") as string ?? Create();

        static string Create()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "IXRETRA-tests-" + Guid.NewGuid().ToString("N"), "central");
            Directory.CreateDirectory(path);
            return path;
        }

        public static object InNewProcess(CrossAppDomainDelegate job, object argument = null)
        {
            // A fresh domain starts every static master cache at null, so it reads the files as a
            // new process would.
            AppDomain domain = AppDomain.CreateDomain("new process", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.SetData("central", Path);
                domain.SetData("argument", argument);
                domain.DoCallBack(job);
                return domain.GetData("result");
            }
            finally
            {
                // Unloaded even when the job throws.
                AppDomain.Unload(domain);
            }
        }

        public static void Result(object result)
        {
            // The value crosses back to the parent domain, so it must be serializable (a boxed
            // double is).
            AppDomain.CurrentDomain.SetData("result", result);
        }

        /// <summary>Runs job on the file with from changed to to, then puts the file back.</summary>
        public static object Edited(string file, string from, string to, CrossAppDomainDelegate job)
        {
            string text = File.ReadAllText(file);
            // Fails early if from is absent, so a test cannot pass on an unchanged file.
            Assert.Contains(from, text);
            try
            {
                File.WriteAllText(file, text.Replace(from, to));
                return InNewProcess(job);
            }
            finally
            {
                // Puts the text back for later tests, which share the folder.
                File.WriteAllText(file, text);
            }
        }
    }
}
