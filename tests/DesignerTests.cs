/*
 * Tests that the designer's type resolvers list only concrete, non-generic subclasses with a
 * parameterless constructor. One resolver works from a given assembly list. The other works from
 * the loaded assemblies, run in a separate AppDomain that lacks Microsoft.Windows.Design.dll. It
 * also checks that TypeBuilder creates a trigger holding one action, and creates a behavior.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brarera.BehaviorSupport.Design.Commons;
using Microsoft.Windows.Design;
using Xunit;

namespace Brarera.Tests
{
    public class DesignerTests
    {
        public abstract class Candidate { }
        public class Concrete : Candidate { }
        public abstract class Abstract : Candidate { }
        public class Generic<T> : Candidate { }
        public class WithoutDefaultConstructor : Candidate { public WithoutDefaultConstructor(int value) { } }

        public class Trigger { public List<object> Actions = new List<object>(); }
        public class Action { }

        [Fact]
        public void ResolverListsOnlyConcreteNonGenericTypesWithADefaultConstructor()
        {
            var resolver = new AssemblyReferencesTypeResolver(new AssemblyReferences(new[] { typeof(DesignerTests).Assembly }));

            // Candidate and Abstract are abstract, Generic<T> is open and
            // WithoutDefaultConstructor needs an argument, so Concrete alone remains.
            Assert.Equal(new[] { typeof(Concrete) }, resolver.ResolveInheritTypes(typeof(Candidate)));
            Assert.Throws<ArgumentNullException>(() => new AssemblyReferencesTypeResolver(null));
        }

        public class LoadedAssembliesProbe : MarshalByRefObject
        {
            public string[] Resolve()
            {
                // Runs in the other domain; only type names are returned, so plain strings cross
                // back rather than Type objects.
                return Brarera.BehaviorSupport.Design.TypeResolver.ResolveInheritTypes(typeof(Candidate)).Select(t => t.FullName).ToArray();
            }
        }

        [Fact]
        public void LoadedAssembliesResolverSkipsTypesThatCannotLoad()
        {
            // A domain of its own, where the designer assembly that the older extension's menu
            // provider derives from is missing.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll").Where(f => Path.GetFileName(f) != "Microsoft.Windows.Design.dll"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            // ApplicationBase points at the copied folder, so the new domain finds every test
            // assembly except the designer one.
            var domain = AppDomain.CreateDomain("resolver", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                var probe = (LoadedAssembliesProbe)domain.CreateInstanceAndUnwrap(typeof(LoadedAssembliesProbe).Assembly.FullName, typeof(LoadedAssembliesProbe).FullName);
                // Types needing the missing assembly must be skipped rather than make the whole
                // resolve throw.
                Assert.Equal(new[] { typeof(Concrete).FullName }, probe.Resolve());
            }
            finally
            {
                // Unloading first releases the copied assemblies, so the folder can be deleted.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void CreateTriggerActionPutsTheActionIntoTheTriggersActions()
        {
            // The trigger must come back with one instance of the action type added to its Actions
            // list.
            var trigger = Assert.IsType<Trigger>(TypeBuilder.CreateTriggerAction(typeof(Trigger), typeof(Action)));

            Assert.IsType<Action>(Assert.Single(trigger.Actions));
            Assert.IsType<Concrete>(TypeBuilder.CreateBehavior(typeof(Concrete)));
        }
    }
}
