/*
 * Installs a NuGet package into a Libs folder under the solution path and adds a Reference to the
 * project file for each DLL found there. Utils.DownloadKinkuma runs first, so Utils.References can
 * see the new DLLs. Their Reference elements are appended to the project's first ItemGroup and the
 * file is saved. Any exception is printed rather than rethrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace KinkumaInstaller {
    class Program {
        /// <summary>
        /// Project elements must be looked up in this namespace, or Elements and Descendants match
        /// nothing.
        /// </summary>
        public static readonly XNamespace NS = "http://schemas.microsoft.com/developer/msbuild/2003";
        static void Main(string[] args) {
            try {
                if (args.Length != 2) {
                    Console.WriteLine("KinkumaInstaller ソリューションのパス プロジェクトへのパス");
                    return;
                }
                var slnPath = args[0];
                var prjPath = args[1];

                var libsPath = Path.Combine(slnPath, "Libs");
                if (!Directory.Exists(libsPath)) {
                    Directory.CreateDirectory(libsPath);
                }

                if (!File.Exists(prjPath)) {
                    Console.WriteLine(prjPath + "が見つかりません");
                    Console.ReadLine();
                    return;
                }
                //nugetでKinkumaを落としてくる
                Utils.DownloadKinkuma(libsPath);
                //Libsフォルダから参照を自動取得する
                var refs = Utils.References(libsPath);
                var proj = XElement.Load(prjPath);
                // Only the first ItemGroup receives the new references.
                var igroup = proj.Elements(NS + "ItemGroup").FirstOrDefault();
                if (igroup == null) {
                    Console.WriteLine("ItemGroupがみつかりませんでした");
                    return;
                }
                // References the project already has, by assembly name, are not added again, so a
                // second run adds nothing.
                var existing = proj.Descendants(NS + "Reference").Select(r => ((string)r.Attribute("Include")).Split(',')[0].Trim()).ToList();
                igroup.Add(refs.Where(r => !existing.Contains((string)r.Attribute("Include"))));
                proj.Save(prjPath);

            } catch(Exception ex) {
                Console.WriteLine(ex.ToString());
            }
        }
    }
}
