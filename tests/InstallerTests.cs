/*
 * Runs the KinkumaInstaller entry point in this process against a temporary solution folder
 * holding one MSBuild project. The installer gets the nuget stub first on PATH, empty input, and
 * its console output captured. A successful run must print nothing and copy the package under
 * Libs. It must also add the package's net40 references, with hint paths, to the project's first
 * ItemGroup only. Wrong arguments, a missing project or a project without ItemGroup must each give
 * a message.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Xunit;

namespace Brarera.Tests
{
    public class InstallerTests : IDisposable
    {
        private static readonly XNamespace NS = "http://schemas.microsoft.com/developer/msbuild/2003";
        /// <summary>
        /// A new folder per test instance, removed in Dispose, keeps runs apart.
        /// </summary>
        private readonly string solution = Path.Combine(Path.GetTempPath(), "kinkuma-" + Guid.NewGuid().ToString("N"));
        private readonly string project;

        public InstallerTests()
        {
            this.project = Path.Combine(this.solution, "App", "App.csproj");
            // Only the folder is made; each test decides whether the project file exists.
            Directory.CreateDirectory(Path.GetDirectoryName(this.project));
        }

        public void Dispose()
        {
            Directory.Delete(this.solution, true);
        }

        /// <summary>
        /// Runs the installer as its start command does: stubs/nuget first on PATH.
        /// </summary>
        private static string Run(params string[] args)
        {
            // Four levels up from the test output folder, where the stub nuget command is found.
            var stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/nuget"));
            var path = Environment.GetEnvironmentVariable("PATH");
            var output = new StringWriter();
            var stdout = Console.Out;
            // PATH is changed for the whole process and put back in finally, so a failed run does
            // not leak the stub into later tests.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
            Console.SetOut(output);
            // Empty input means any read from the console ends at once instead of waiting.
            Console.SetIn(new StringReader(""));
            try
            {
                // The argument array is wrapped so Main receives it as its single string[]
                // parameter.
                Assembly.Load("KinkumaInstaller").EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(stdout);
                Environment.SetEnvironmentVariable("PATH", path);
            }
            return output.ToString();
        }

        [Fact]
        public void InstallPutsThePackageInLibsAndReferencesItsNet40DllsInTheFirstItemGroup()
        {
            new XElement(NS + "Project",
                new XElement(NS + "ItemGroup", new XElement(NS + "Reference", new XAttribute("Include", "System"))),
                new XElement(NS + "ItemGroup", new XElement(NS + "Compile", new XAttribute("Include", "Program.cs")))).Save(this.project);

            Assert.Equal("", Run(this.solution, this.project));

            var package = Path.Combine(this.solution, "Libs", "KinkumaFramework.1.0.0", "lib");
            Assert.True(File.Exists(Path.Combine(package, "net40", "Brarera.MVVM.PrismSupport.dll")));
            Assert.True(File.Exists(Path.Combine(package, "net40", "Design", "Brarera.BehaviorSupport.VisualStudio.Design.dll")));
            Assert.True(File.Exists(Path.Combine(package, "SL4", "Brarera.BehaviorSupport.Silverlight.VisualStudio.Design.dll")));
            var groups = XElement.Load(this.project).Elements(NS + "ItemGroup").ToList();
            // Skip(1) passes over the existing System reference, so only the added references are
            // checked.
            var references = groups[0].Elements(NS + "Reference").Skip(1).ToList();
            Assert.Equal(
                new[] { "Brarera.MVVM.PrismSupport", "Microsoft.Practices.Prism", "System.Windows.Interactivity" },
                references.Select(r => (string)r.Attribute("Include")).OrderBy(n => n));
            // Backslashes are turned into slashes, so the hint path matches whatever separator the
            // installer writes.
            Assert.All(references, r => Assert.EndsWith(
                "/Libs/KinkumaFramework.1.0.0/lib/net40/" + r.Attribute("Include").Value + ".dll",
                r.Element(NS + "HintPath").Value.Replace('\\', '/')));
            // The Compile group must stay untouched, holding its one element.
            Assert.Single(groups[1].Elements());
        }

        [Fact]
        public void InstallStopsWithAMessageOnWrongArgumentsAMissingProjectOrNoItemGroup()
        {
            Assert.Equal("KinkumaInstaller ソリューションのパス プロジェクトへのパス", Run(this.solution).Trim());

            Assert.Equal(this.project + "が見つかりません", Run(this.solution, this.project).Trim());
            // Libs exists but is still empty, so the missing project was found before anything was
            // installed.
            Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(this.solution, "Libs")));

            new XElement(NS + "Project").Save(this.project);
            var before = File.ReadAllText(this.project);
            Assert.Equal("ItemGroupがみつかりませんでした", Run(this.solution, this.project).Trim());
            // The unchanged file shows that nothing is written when no ItemGroup exists.
            Assert.Equal(before, File.ReadAllText(this.project));
        }
    }
}
