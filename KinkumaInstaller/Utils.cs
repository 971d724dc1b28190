/*
 * Runs nuget.exe in the Libs folder, then turns the DLLs it installed into MSBuild Reference
 * elements.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace KinkumaInstaller {
    static class Utils {

        public static XElement[] References(string libsPath) {
            var files = Directory.GetFiles(libsPath, "*.dll", SearchOption.AllDirectories);

            // Stripping libsPath leaves a leading separator, so "C:\s\Libs\Pkg\lib\net40\A.dll"
            // splits to ["", "Pkg", "lib", "net40", "A.dll"], and f[f.Length - 2] is "net40", the
            // DLL's own folder.
            var refs = files.Select(f => f.Replace(libsPath, "")).Select(f => f.Split(Path.DirectorySeparatorChar)).Where(f => {
                var folder = f[f.Length - 2];
                if(folder.StartsWith("SL")){
                    return false;
                }
                if(folder == "Design"){
                    return false;
                }
                return true;
            }).Select(f=>Path.Combine(f)).Select(f => {
                return new XElement(Program.NS + "Reference", new XAttribute("Include", Path.GetFileNameWithoutExtension(f)),
                    new XElement(Program.NS + "SpecificVersion", "False"), 
                    new XElement(Program.NS + "HintPath", Path.Combine("..\\", "Libs", f)));
            }).ToArray();
            return refs;
        }

        public static void DownloadKinkuma(string libsPath) {
            var info = new ProcessStartInfo("nuget.exe", "install KinkumaFramework");
            info.WorkingDirectory = libsPath;
            if (!Directory.Exists(info.WorkingDirectory)) {
                Directory.CreateDirectory(info.WorkingDirectory);
            }
            var p = Process.Start(info);
            // Blocks until the install ends, so the DLLs exist before References scans.
            p.WaitForExit();
        }
    }
}
