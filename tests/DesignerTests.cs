using System;
using System.Collections.Generic;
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

            Assert.Equal(new[] { typeof(Concrete) }, resolver.ResolveInheritTypes(typeof(Candidate)));
            Assert.Throws<ArgumentNullException>(() => new AssemblyReferencesTypeResolver(null));
        }

        [Fact]
        public void CreateTriggerActionPutsTheActionIntoTheTriggersActions()
        {
            var trigger = Assert.IsType<Trigger>(TypeBuilder.CreateTriggerAction(typeof(Trigger), typeof(Action)));

            Assert.IsType<Action>(Assert.Single(trigger.Actions));
            Assert.IsType<Concrete>(TypeBuilder.CreateBehavior(typeof(Concrete)));
        }
    }
}
