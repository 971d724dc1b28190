/*
 * Checks that ValidatableViewModelBase validates a property against its data annotations when the
 * property changes. It reports errors through HasErrors, the indexer, ValidationErrors and
 * GetErrors, and raises ErrorsChanged only when the error state changes. It also checks that
 * ObjectUtils.CopyTo copies same-named properties while converting their types. Finally it checks
 * that ObjectUtils.Init replaces only properties marked [AutoInit].
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Brarera.MVVM.PrismSupport.Utils;
using Brarera.MVVM.PrismSupport.ViewModels;
using Xunit;

namespace Brarera.Tests
{
    public class ViewModelTests
    {
        public class PersonViewModel : ValidatableViewModelBase
        {
            /// <summary>
            /// A valid starting value, so the view model begins with no errors.
            /// </summary>
            private string name = "Taro";

            [Required(ErrorMessage = "Name is required")]
            public string Name
            {
                get { return this.name; }
                set { this.name = value; this.RaisePropertyChanged("Name"); }
            }
        }

        public class Source
        {
            public string Name { get; set; }
            public string Age { get; set; }
            public int? Count { get; set; }
            public int Level { get; set; }
            /// <summary>
            /// Target has no property of this name, so CopyTo must skip it without failing.
            /// </summary>
            public string Unmatched { get; set; }
        }

        public class Target
        {
            public string Name { get; set; }
            public int Age { get; set; }
            public int Count { get; set; }
            public int? Level { get; set; }

            [AutoInit]
            public List<string> Notes { get; set; }
            public List<string> Others { get; set; }
        }

        [Fact]
        public void AnInvalidValueGivesErrorsAndAValidOneClearsThem()
        {
            var viewModel = new PersonViewModel();
            var errorsChanged = new List<string>();
            var propertyChanged = new List<string>();
            viewModel.ErrorsChanged += (s, e) => errorsChanged.Add(e.PropertyName);
            viewModel.PropertyChanged += (s, e) => propertyChanged.Add(e.PropertyName);

            viewModel.Name = "";

            Assert.True(viewModel.HasErrors);
            // The indexer yields the message text for an invalid property, and null once it is
            // valid.
            Assert.Equal("Name is required", viewModel["Name"]);
            var error = Assert.Single(viewModel.ValidationErrors);
            Assert.Equal("Name", error.PropertyName);
            Assert.Equal("Name is required", error.ErrorMessage);
            Assert.Single(viewModel.GetErrors("Name").Cast<ValidationErrorViewModel>());
            Assert.Equal(new[] { "Name" }, errorsChanged);
            // The error-state properties are raised before the property that was set.
            Assert.Equal(new[] { "HasErrors", "ValidationErrors", "Name" }, propertyChanged);

            viewModel.Name = "Hanako";
            // The first valid value clears the error and raises ErrorsChanged; the second finds no
            // errors before or after, so it raises nothing, leaving two events in all.
            viewModel.Name = "Jiro";

            Assert.False(viewModel.HasErrors);
            Assert.Null(viewModel["Name"]);
            Assert.Empty(viewModel.ValidationErrors);
            Assert.Equal(new[] { "Name", "Name" }, errorsChanged);
        }

        [Fact]
        public void CopyToCopiesConvertsToNullableAndGivesValueTypesTheirDefaultForNull()
        {
            var target = new Target { Name = "old", Count = 5 };

            // Age "12" must be converted from string to int, Count null must become 0 rather than
            // keep 5, and Level 3 must go into an int?.
            ObjectUtils.CopyTo(new Source { Name = "Taro", Age = "12", Count = null, Level = 3 }, target);

            Assert.Equal("Taro", target.Name);
            Assert.Equal(12, target.Age);
            Assert.Equal(0, target.Count);
            Assert.Equal(3, target.Level);
            Assert.Throws<ArgumentNullException>(() => ObjectUtils.CopyTo(null, target));
        }

        [Fact]
        public void InitCreatesOnlyTheAutoInitProperties()
        {
            var notes = new List<string> { "old" };
            var target = new Target { Notes = notes };

            ObjectUtils.Init(target);

            Assert.NotNull(target.Notes);
            // Init replaces a list that is already set instead of keeping it.
            Assert.NotSame(notes, target.Notes);
            // Others has no [AutoInit], so it stays null.
            Assert.Null(target.Others);
        }
    }
}
