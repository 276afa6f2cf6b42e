using System;
using System.IO;
using Xunit;

// The tests share static model defaults (ProjectINI) and the mapping file's registry value, which Mono's
// registry can't take from two threads at once: they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Autodesk.SOLLETRO.Tests
{
    internal static class TestFiles
    {
        /// <summary>A new empty folder under the temp path</summary>
        internal static string TempDir()
        {
            // A GUID in the name gives each call its own folder, so no test sees files another
            // test left behind.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "ssa-" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }
}
