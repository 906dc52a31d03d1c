/*
 * Tests how a component property layers its values: the plug's default, a generated value given by
 * SetGenValue, and a user value. The user value wins, Reset drops only the user value, and both
 * the user and generated layers are saved with the project. The nested HatPlug and SizePlug are
 * reused by the view model tests.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Projects;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Utilities;
using Xunit;

namespace Constructor.Tests.PropertyNodes
{
    public class ComponentPropertyTests : WorkingDirectoryTest
    {
        public class HatPlug : ElementPlug
        {
            public override string GroupLabel => "Hats";
            public override HelpInfo HelpInfo => HelpInfo.Empty;
            public override string Label => "Hat";
            public override List<string> PresetDirs => new List<string>();
            public override void OnCreate(Element element, bool isGenerated) { }
        }

        public class SizePlug : StandardCompoPlug
        {
            public override string Label => "Size";

            protected override void OnSetup(PropSchema schema)
            {
                // This is the schema's only entry, so the parameterless GetObject below reaches
                // it, and 5 is what it reads before anything is set.
                schema.Add("Value", new IntegarPlug { DefaultValue = 5 });
            }
        }

        [Fact]
        public void UserValueWinsOverGeneratedAndDefaultAndSurvivesReload()
        {
            var project = Project.Create(new ProjectHeader { User = "Ann", Name = "Sizes" });
            var hat = RootElementCreator.CreateRootElement(ElementPlugReg.Get<HatPlug>(), "Top Hat");
            // A second root with the same label gets "TopHat2". The first root keeps "TopHat", the
            // label without its space, as the lookup after reload shows.
            Assert.Equal("TopHat2", RootElementCreator.CreateRootElement(hat.Plug, "Top Hat").Id);
            var size = hat.CreateUserCompo(CompoPlugReg.Get<SizePlug>()).GetObject();

            Assert.Equal(5, size.Value);
            size.SetGenValue(7);
            Assert.Equal(7, size.Value);
            project.InvokeAutosave();
            size.Value = 9;
            // The user value 9 is written by the next autosave, so the Reset after that changes
            // only the value in memory.
            Assert.True(project.NeedsSave);
            project.InvokeAutosave();
            size.Reset();
            Assert.Equal(7, size.Value);

            var loaded = Project.Load(project.Id);
            var loadedSize = RootElement.Get(loaded, "TopHat").GetAllCompos().Single().GetObject();
            Assert.IsType<IntegarPlug>(loadedSize.Plug);
            // The loaded value is 9, the saved user value, and Reset again falls back to the saved
            // generated value 7.
            Assert.Equal(9, loadedSize.Value);
            loadedSize.Reset();
            Assert.Equal(7, loadedSize.Value);
        }
    }
}
