/*
 * Walks through the library in a console run, on a view model whose command properties carry
 * [AutoInit] and whose data properties carry data-annotation rules. Main hooks ErrorsChanged and
 * SaveCommand.CanExecuteChanged first, so that each later step prints what it raises. It then
 * copies a form with a string Age into the view model and runs both commands. Next it sets an
 * invalid name and then a valid one, requerying after each. Finally it copies the view model back
 * into a new form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Brarera.MVVM.PrismSupport.Utils;
using Brarera.MVVM.PrismSupport.ViewModels;
using Brarera.MVVM.PrismSupport.ViewModels.Utils;
using Microsoft.Practices.Prism.Commands;

namespace PrismSupportExample
{
    public class PersonViewModel : ValidatableViewModelBase
    {
        private string name;
        private int age;

        public PersonViewModel()
        {
            // Main reads SaveCommand right after construction, so the command has to be set before
            // the constructor returns.
            ViewModelInitializer.InitializeViewModel(this);
        }

        [Required(ErrorMessage = "Name is required")]
        [StringLength(10, ErrorMessage = "Name is at most 10 characters")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; this.RaisePropertyChanged("Name"); }
        }

        [Range(0, 150, ErrorMessage = "Age is from 0 to 150")]
        public int Age
        {
            get { return this.age; }
            set { this.age = value; this.RaisePropertyChanged("Age"); }
        }

        [AutoInit]
        public DelegateCommand SaveCommand { get; private set; }

        /// <summary>
        /// Only GreetExecute exists for this command, with no CanGreetExecute, so the convention
        /// finds no CanExecute method for it.
        /// </summary>
        [AutoInit]
        public DelegateCommand<string> GreetCommand { get; private set; }

        private void SaveExecute()
        {
            Console.WriteLine("  saved {0}, {1}", this.Name, this.Age);
        }

        /// <summary>
        /// The answer changes with validation, but a listener only learns of the change when
        /// CanExecuteChanged is raised.
        /// </summary>
        private bool CanSaveExecute()
        {
            return !this.HasErrors;
        }

        private void GreetExecute(string greeting)
        {
            Console.WriteLine("  {0}, {1}!", greeting, this.Name);
        }
    }

    public class PersonForm
    {
        public string Name { get; set; }

        public string Age { get; set; }

        /// <summary>
        /// The list starts out null, and Main reads Notes.Count only after ObjectUtils.Init has run
        /// on the form.
        /// </summary>
        [AutoInit]
        public List<string> Notes { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            var viewModel = new PersonViewModel();
            viewModel.ErrorsChanged += (s, e) => Console.WriteLine("  ErrorsChanged: {0}", e.PropertyName);
            // The handler calls CanExecute each time it runs, so every raise prints the current
            // answer rather than a stored one.
            viewModel.SaveCommand.CanExecuteChanged += (s, e) =>
                Console.WriteLine("  SaveCommand.CanExecute: {0}", viewModel.SaveCommand.CanExecute(null));

            Console.WriteLine("Copy a form into the view model (ObjectUtils.CopyTo converts Age \"42\"):");
            // Age is a string here but an int on the view model, so the copy has to turn "42" into
            // 42.
            var form = new PersonForm { Name = "Taro", Age = "42" };
            ObjectUtils.CopyTo(form, viewModel);
            Console.WriteLine("  Name={0} Age={1} HasErrors={2}", viewModel.Name, viewModel.Age, viewModel.HasErrors);

            Console.WriteLine("Run the [AutoInit] commands:");
            viewModel.SaveCommand.Execute(null);
            viewModel.GreetCommand.Execute("Hello");

            Console.WriteLine("Set an invalid name:");
            // An empty string fails [Required], which by default does not allow empty strings.
            viewModel.Name = "";
            Console.WriteLine("  HasErrors={0} this[\"Name\"]={1}", viewModel.HasErrors, viewModel["Name"]);
            foreach (var error in viewModel.ValidationErrors)
            {
                Console.WriteLine("  ValidationErrors: {0}: {1}", error.PropertyName, error.ErrorMessage);
            }
            Console.WriteLine("Requery the commands (CommandManager.InvalidateRequerySuggested):");
            CommandManager.InvalidateRequerySuggested();

            Console.WriteLine("Set a valid name:");
            // "Hanako" has 6 characters, within the 10 that StringLength allows, and is not empty.
            viewModel.Name = "Hanako";
            Console.WriteLine("  HasErrors={0} this[\"Name\"]={1}", viewModel.HasErrors, viewModel["Name"] ?? "(none)");
            Console.WriteLine("Requery the commands:");
            CommandManager.InvalidateRequerySuggested();
            viewModel.SaveCommand.Execute(null);

            Console.WriteLine("Copy the view model back into a new form, and ObjectUtils.Init its [AutoInit] list:");
            var copy = new PersonForm();
            ObjectUtils.CopyTo(viewModel, copy);
            ObjectUtils.Init(copy);
            Console.WriteLine("  Name={0} Age={1} Notes={2}", copy.Name, copy.Age, copy.Notes.Count);
        }
    }
}
