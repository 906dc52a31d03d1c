/*
 * Tests three view-model helpers: SourceController filtering with search text, the typed
 * RelayCommand, and the label setter dialog's rename and reset on a component and on an element.
 */
using System;
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Projects;
using Constructor.Registry;
using Constructor.Utilities;
using Constructor.ViewModels;
using Xunit;
using static Constructor.Tests.PropertyNodes.ComponentPropertyTests;

namespace Constructor.Tests.ViewModels
{
    public class ViewModelTests : WorkingDirectoryTest
    {
        [Fact]
        public void SearchMatchesAnySearchStringIgnoringCaseAfterTheOtherFilters()
        {
            var controller = new SourceController
            {
                GetSearchStrings = item => new[] { null, (string)item },
                ShouldAdd = item => (string)item != "Hidden Hat",
                AdditionalFilters = new Func<object, bool>[] { item => !((string)item).StartsWith("x") }
            };
            // With no search text, an item passes when ShouldAdd and every additional filter
            // accept it.
            Assert.True(controller.Matches("Boot"));
            Assert.False(controller.Matches("Hidden Hat"));

            // The text is trimmed and compared ignoring case, so " hAT " finds "Top Hat".
            controller.SearchText = " hAT ";

            // The null search string is skipped, and the item's own text matches.
            Assert.True(controller.Matches("Top Hat"));
            Assert.False(controller.Matches("Boot"));
            // Matching the text is not enough when one of the filters rejects the item.
            Assert.False(controller.Matches("x Hat"));
        }

        [Fact]
        public void TypedCommandRunsOnlyWithAParameterOfItsType()
        {
            var seen = new List<string>();
            var command = new RelayCommand<string>(seen.Add, text => text != "no");

            // Null and a non-string are refused, as is any string that the predicate rejects.
            Assert.False(command.CanExecute(null));
            Assert.False(command.CanExecute(3));
            Assert.False(command.CanExecute("no"));
            Assert.True(command.CanExecute("yes"));
            command.Execute(null);
            // Execute does nothing for null or for a parameter of another type.
            command.Execute(3);
            command.Execute("yes");
            Assert.Equal(new[] { "yes" }, seen);
        }

        [Fact]
        public void RenameSetsTheLabelAndResetFallsBackOrKeepsIt()
        {
            Project.Create(new ProjectHeader { User = "Ann", Name = "Names" });
            var hat = RootElementCreator.CreateRootElement(ElementPlugReg.Get<HatPlug>(), "Top Hat");
            var size = hat.CreateUserCompo(CompoPlugReg.Get<SizePlug>());
            var closed = 0;
            var viewModel = new LabelSetterViewModel { LabelledObject = size };
            viewModel.CallClose += () => closed++;
            // The new label starts as the object's current label.
            Assert.Equal("Size", viewModel.NewLabel);

            viewModel.NewLabel = "Brim";
            viewModel.SetLabel.Execute(null);
            Assert.Equal("Brim", size.Label);
            viewModel.Reset.Execute(null);
            // Reset clears the user label, so Label falls back to the plug's label.
            Assert.Null(size.UserLabel);
            Assert.Equal("Size", size.Label);

            // An element has no label to fall back to, so reset keeps its label.
            viewModel.LabelledObject = hat;
            viewModel.Reset.Execute(null);
            Assert.Equal("Top Hat", hat.Label);
            // Each of the three commands run closes the dialog once.
            Assert.Equal(3, closed);
        }
    }
}
