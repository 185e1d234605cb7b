/*
 * Checks layouts off the device. Host.Start loads the app's resource assembly and Resources
 * folder, then every layout XML is inflated once and cached. Each line of LayoutLookups.txt is
 * then checked for a view with the given id, of the given type, in one of the layouts it lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;
using Xunit;

namespace AthensGuide.Tests
{
    /// <summary>
    /// Every layout inflates through the host stand-in, and every view the code looks up is in the
    /// layouts its screen shows, with the type the code casts it to.
    /// </summary>
    public class LayoutTests
    {
        [Fact]
        public void EveryLookedUpViewIsInItsLayoutWithItsType()
        {
            Host.Start(typeof(AthensGuide.Droid.Resource).Assembly, Path.Combine(AppContext.BaseDirectory, "Resources"));
            var table = ResourceTable.Current;
            var inflated = new Dictionary<string, View>();
            // Caches inflated views by layout name, so a layout listed on many lookup lines is
            // inflated only once.
            Func<string, View> inflate = name =>
            {
                View view;
                if (!inflated.TryGetValue(name, out view))
                    inflated[name] = view = LayoutReader.Inflate(Application.Context, table.GetId("layout", name), null, false);
                return view;
            };
            foreach (var layout in Directory.GetFiles(Path.Combine(table.Directory, "layout"), "*.xml"))
                Assert.NotNull(inflate(Path.GetFileNameWithoutExtension(layout)));

            var missing = new List<string>();
            // Lines starting with "#" are skipped. Fields are tab-separated: comma-separated
            // layout names, a view id name and a full type name.
            foreach (var line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "LayoutLookups.txt")).Where(l => !l.StartsWith("#")))
            {
                var fields = line.Split('\t');
                // The type is searched in every loaded assembly; First throws if none defines it.
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fields[2])).First(t => t != null);
                // The first listed layout that contains the id supplies the view.
                var found = fields[0].Split(',').Select(name => inflate(name).FindViewById(table.GetId("id", fields[1]))).FirstOrDefault(v => v != null);
                if (found == null || !type.IsInstanceOfType(found))
                    missing.Add(line);
            }
            // Failing lines are collected and asserted at the end, so one run reports them all.
            Assert.Empty(missing);
        }
    }
}
